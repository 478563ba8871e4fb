/*
 * Fills two lists, under mContentH and mContentV, with the same rows from one PayoutData, each
 * list using its own prefab. SetData clears both lists and writes each one in turn. A row appears
 * for each category whose array is present, holds exactly two values and has a non-zero second
 * value. CurType decides whether the value column shows a localized ratio or a GetKg range, so it
 * must be set before SetData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7 {
    public class UIGame7DataPayout : UIGame7DataBase {
        public enum PayoutOrLimit {
            Payout = 0,
            Limit
        }

        /// <summary>
        /// Read in CreateItem for every row, so changing it affects only rows built afterwards.
        /// </summary>
        public PayoutOrLimit CurType;

        [SerializeField] private GameObject mContentH;
        [SerializeField] private GameObject mContentV;
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;

        /// <summary>
        /// Placeholders replaced in the KEY_GAME7_PAYOUT_TYPE_VALUE template with the first and
        /// second array values.
        /// </summary>
        private readonly string STR_TYPE_LEFT = "{0}";
        private readonly string STR_TYPE_RIGHT = "{1}";

        void Start() {

        }

        void OnEnable() {
            
        }

        void OnDestroy() {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Destroy runs at the end of the frame, so the loop bounds stay fixed while it runs. Rows
        /// built in the same frame sit beside the old ones until then.
        /// </summary>
        private void ClearAllChild() {
            for (int i = 0; i < mContentH.transform.childCount; i++) {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < mContentV.transform.childCount; i++) {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }


        /// <summary>
        /// The order of these checks sets the row order. A category whose second value is 0, whose
        /// array is null, or whose array does not hold exactly two values gets no row.
        /// </summary>
        private void WriteData(PayoutData data, GameObject content, GameObject prefab) {
            if (data.straight != null && data.straight.Length == 2 && data.straight[1] != 0f) {
                CreateItem(data.straight, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
            }

            if (data.redblack != null && data.redblack.Length == 2 && data.redblack[1] != 0f) {
                CreateItem(data.redblack, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
            }

            if (data.smallbig != null && data.smallbig.Length == 2 && data.smallbig[1] != 0f) {
                CreateItem(data.smallbig, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
            }

            if (data.evenodd != null && data.evenodd.Length == 2 && data.evenodd[1] != 0f) {
                CreateItem(data.evenodd, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_EVENODD));
            }

            if (data.dozen != null && data.dozen.Length == 2 && data.dozen[1] != 0f) {
                CreateItem(data.dozen, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_DOZEN));
            }

            if (data.head != null && data.head.Length == 2 && data.head[1] != 0f) {
                CreateItem(data.head, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_HEAD));
            }

            if (data.evenoddbig != null && data.evenoddbig.Length == 2 && data.evenoddbig[1] != 0f) {
                CreateItem(data.evenoddbig, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
            }

            if (data.evenoddsmall != null && data.evenoddsmall.Length == 2 && data.evenoddsmall[1] != 0f) {
                CreateItem(data.evenoddsmall, content, prefab, LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
            }
        }

        private void CreateItem(float[] values, GameObject content, GameObject prefab, string leftStr) {
            // The prefab needs at least two Text components: the first gets the label and the
            // second the value. With fewer, indexing throws IndexOutOfRangeException.
            var go = Instantiate(prefab, content.transform) as GameObject;
            go.SetActive(true);
            go.GetComponentsInChildren<Text>()[0].text = leftStr;

            string rightStr = string.Empty;
            switch (CurType) {
                case PayoutOrLimit.Payout:
                    rightStr = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_CasinoRoulette.KEY_GAME7_PAYOUT_TYPE_VALUE);
                    // Example: values {1, 35} with a template reading "{0}:{1}" give "1:35", since
                    // float-to-string drops the trailing ".0".
                    rightStr = rightStr.Replace(STR_TYPE_LEFT, values[0] + string.Empty);
                    rightStr = rightStr.Replace(STR_TYPE_RIGHT, values[1] + string.Empty);
                    break;
                case PayoutOrLimit.Limit:
                    // The int casts truncate, so 10.9 passes 10 to GetKg.
                    rightStr = UIGame7Config.GetKg((int)values[0]) + " - " + UIGame7Config.GetKg((int) values[1]);
                    break;
            }
            go.GetComponentsInChildren<Text>()[1].text = rightStr;
        }

        /// <summary>
        /// Throws InvalidCastException if data is not a PayoutData. Both containers are cleared
        /// before either is refilled.
        /// </summary>
        public void SetData(object data) {
            PayoutData payoutData = (PayoutData)data;
            ClearAllChild();

            WriteData(payoutData, mContentH, mItemPrefabH);
            WriteData(payoutData, mContentV, mItemPrefabV);
        }
    }
}
