using System.Collections.Generic;

/// <summary>
/// The game's event hub. A handler subscribes to an event id (a GlobalEventDef member); SetEvent
/// hands the event at once to every handler subscribed to that id, in the order they subscribed.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
	public const int SCMD_ROOM_EVENT_UPDATEROOMDATA = (int)GlobalEventDef.EVENT_CMD_UPDATE_ROOM_DATA;
	public const int GAME_MESSAGE_EVENT = (int)GlobalEventDef.EVENT_CMD_GAME_MSG;
	public const int ROOM_COUNTDOWN = (int)GlobalEventDef.EVENT_CMD_ROOM_COUNTDOWN;
	public const int SCMD_ROOM_SIT_DOWN = (int)GlobalEventDef.EVENT_CMD_ROOM_SITDOWN;
	public const int SCMD_ROOM_STAND_UP = (int)GlobalEventDef.EVENT_CMD_ROOM_STANDUP;
	public const int ROOM_REVERT = (int)GlobalEventDef.EVENT_CMD_ROOM_ENTER;

	private readonly Dictionary<int, EventNotify> mEventMap = new Dictionary<int, EventNotify>();

	public void SubscribeEvent(int iEventID, EventNotify handler)
	{
		EventNotify handlers;
		mEventMap.TryGetValue(iEventID, out handlers);
		mEventMap[iEventID] = handlers + handler;
	}

	public void SubscribeEvent(GlobalEventDef eventID, EventNotify handler)
	{
		SubscribeEvent((int)eventID, handler);
	}

	public void UnSubscribeEvent(int iEventID, EventNotify handler)
	{
		EventNotify handlers;
		if (!mEventMap.TryGetValue(iEventID, out handlers))
		{
			return;
		}
		handlers -= handler;
		if (handlers == null)
		{
			mEventMap.Remove(iEventID);
		}
		else
		{
			mEventMap[iEventID] = handlers;
		}
	}

	public void UnSubscribeEvent(GlobalEventDef eventID, EventNotify handler)
	{
		UnSubscribeEvent((int)eventID, handler);
	}

	/// <summary>
	/// Delivers to the handlers subscribed when the event is set; one that a handler adds or
	/// removes meanwhile takes effect from the next event.
	/// </summary>
	public void SetEvent(int iEventID, object args = null)
	{
		EventNotify handlers;
		if (mEventMap.TryGetValue(iEventID, out handlers))
		{
			handlers(iEventID, args);
		}
	}

	public void SetEvent(GlobalEventDef eventID, object args = null)
	{
		SetEvent((int)eventID, args);
	}
}
