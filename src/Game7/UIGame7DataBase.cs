/*
 * Switches between four data pages (payout, statistics, history and limit) that sit under this
 * object and derive from this class. It keeps at most one page open at a time in CurShowingPage.
 * MyStart must run first: it finds the pages, initialises the statistic page and hides them all.
 * ShowDataPage closes the current page before opening the requested one, and SetData forwards
 * incoming data to the page for its type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {
        public enum enDataPageType
        {
            Payout,
            Statistic,
            History,
            Limit
        }

        private UIGame7DataPayout mDataPayout;

        private UIGame7DataStatistic mDataStatistic;

        private UIGame7DataHistory mDataHistory;

        private UIGame7DataPayout mDataLimit;

        /// <summary>
        /// The page currently open, or null when none is; every open and toggle decision compares
        /// against it by reference.
        /// </summary>
        private UIGame7DataBase CurShowingPage;

        public bool CurPageIsHistory
        {
            get
            {
                return CurShowingPage == mDataHistory;
            }
        }

        public void MyStart()
        {
            mDataPayout = base.GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = base.GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = base.GetComponentInChildren<UIGame7DataHistory>();
            // The limit page is the second UIGame7DataPayout under this object, so the hierarchy
            // needs at least two, and their order decides which is payout and which is limit.
            mDataLimit = base.GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataStatistic.Init();
            // All pages start hidden with CurShowingPage still null, so the first ShowDataPage or
            // OpenDefaultPage call opens a page rather than toggling one.
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        private void OnDestroy()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        private void Close()
        {
            base.gameObject.SetActive(false);
        }

        private void Show()
        {
            base.gameObject.SetActive(true);
        }

        public bool ShowDataPage(enDataPageType type, bool isVertical)
        {
            UIGame7DataBase pageToShow = null;
            if(CurShowingPage != null)
            {
                // The previous page is hidden before the new one is chosen, so a page that is
                // requested again is closed first.
                CurShowingPage.Close();
            }
            switch(type)
            {
                case enDataPageType.Payout:
                pageToShow = mDataPayout;
                break;

                case enDataPageType.Statistic:
                pageToShow = mDataStatistic;
                break;

                case enDataPageType.History:
                pageToShow = mDataHistory;
                break;

                case enDataPageType.Limit:
                pageToShow = mDataLimit;
                break;
            }
            if(isVertical)
            {
                // In vertical mode a repeated request toggles: with Statistic open, asking for
                // Statistic again leaves it closed, clears CurShowingPage and returns false, while
                // asking for History opens History and returns true.
                if(CurShowingPage != pageToShow)
                {
                    CurShowingPage = pageToShow;
                }
                else
                {
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = pageToShow;
            }
            CurShowingPage.Show();
            return true;
        }

        public void SetData(enDataPageType type, object data)
        {
            switch(type)
            {
                case enDataPageType.Payout:
                mDataPayout.SetData(data);
                break;

                case enDataPageType.Statistic:
                mDataStatistic.SetData(data);
                break;

                case enDataPageType.History:
                mDataHistory.SetData(data);
                break;

                case enDataPageType.Limit:
                mDataLimit.SetData(data);
                break;
            }
        }

        public void CloseAllPage()
        {
            // Clearing the tracked page means the next vertical ShowDataPage opens any type
            // instead of toggling it shut.
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        public bool SpecialOpen(enDataPageType type)
        {
            // Uses horizontal mode, so the page is always shown when nothing was open; otherwise
            // returns false and leaves the open page as it is.
            if (CurShowingPage == null)
            {
                ShowDataPage(type, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows Payout only when no page is open and the scene is horizontal.
        /// </summary>
        public void OpenDefaultPage()
        {
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
            {
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        public bool CurIsStatisticPageOpen()
        {
            return CurShowingPage == mDataStatistic;
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        /// <summary>
        /// Only the history page is cleared; the other pages keep their data.
        /// </summary>
        public void ClearData()
        {
            mDataHistory.ClearData();
        }
    }
}
