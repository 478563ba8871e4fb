/*
 * Abstract base for per-game localization managers: each subclass reports its game and looks up
 * text and sound names by integer type.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using UnityEngine;

internal abstract class LocManagerBase
{
	public LocManagerBase()
	{
	}

	~LocManagerBase()
	{
	}

	internal abstract GameConfig.enGameName GetGameName();

	internal abstract void Init();

	internal abstract string GetText(int type, enLocalization localization);

	internal abstract string GetSoundName(int type);
}
