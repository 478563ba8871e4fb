/*
 * Base component for a game panel. Most hooks are empty virtuals for subclasses to override, while
 * WriteGameType stores the room type and WriteTitleData fills the country, period and time labels.
 */
using UnityEngine;
using LotteryProto;
using UnityEngine.UI;

public class GameIDManager :MonoBehaviour
{
    [HideInInspector]
    public int curRoomType = 0;

    public Text ctry;
    public Text dTimee;
    public Text pId;

    public virtual void ReciveNum(int num) { }

    public virtual void ReciveBet(int bet) { }

    public virtual void ReciveItemId(int item) { }

    public virtual void IllegalItem(bool ille) { }

    public virtual void ReciveLucklyNum(int num) { }

    public virtual void StopLucklyAnima() { }

   public virtual void StopLastAmount() { }

   public virtual void SendBitJudgeCorrect() { }

   public virtual void OnClickMask() { }

   public virtual void ClearGameData() { }

    public virtual void WriteOddsDisc(oneRoom roomData) { }

    public virtual void WriteGameType(int type) {
        curRoomType = type;
    }


   public virtual void OnClickAddSlip() { }

   public virtual void WriteLastAmount() { }

   public virtual void WriteTitleData(int cnt, string perid, string timee)
   {
       // The country text comes from WriteAllCoinData.JudgeCountry for the numeric code. The time
       // label is moved to x = -50 on every call.
       this.ctry.text = WriteAllCoinData.JudgeCountry(cnt);
       this.pId.text = perid;
       this.dTimee.text = timee;
       dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
   }
}
