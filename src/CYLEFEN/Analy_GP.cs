/*
 * Forwards game analytics events to a static Java class through Unity's Android bridge. Init must
 * run first to create the bridge handle, and until it does every Send method returns without doing
 * anything. Charge events look up each charge id in U3DPayConfig, flatten the item into a string
 * dictionary keyed id, name, index and price, serialize it to JSON and pass that string along with
 * the page name.
 */
using System.Collections.Generic;
using UnityEngine;
using UCommonModule;

namespace CYLEFEN
{
    public class Analy_GP:IAnaly
    {
        /// <summary>
        /// Stays null until Init runs, and every method checks it, so calls made before Init are
        /// dropped without an error.
        /// </summary>
        AndroidJavaClass mJava = null;
        public override void Init()
        {
            mJava = new AndroidJavaClass("com.games.gp.sdks.analysis.Analystics");
        }

        public override void SendLog(string category, string action, string label)
        {
            if (mJava == null)
                return;
            mJava.CallStatic("Send", new object[] { category, action, label });
        }

        public override void SendStreamEvent(string eventName, string param, bool newUserEvent)
        {
            if (mJava == null)
                return;

            // The flag crosses the bridge as an int, 1 for true and 0 for false.
            mJava.CallStatic("sendStreamEvent", new object[] { eventName, param, newUserEvent ? 1 : 0 });
        }

        public override void SendViewCharges(string pageName, List<int> ids)
        {
            if (mJava == null)
                return;

            // A null or empty id list sends nothing, so the Java side never receives an empty
            // array.
            if (ids == null || ids.Count == 0)
                return;

            var chargeItems = new List<Dictionary<string, string>>();
            for (int i = 0; i < ids.Count; i++)
            {
                GP_ChargeItem item = U3DPayConfig.GetPayItem(ids[i]);
                var data = new Dictionary<string, string>();         
                data.Add("id", item.chargeName);
                data.Add("name", item.chargeDesc);
                // Concatenating with an empty string turns the numeric fields into strings,
                // keeping every value in the dictionary a string.
                data.Add("index",""+ item.chargeIndex);
                data.Add("price", "" + item.chargeAmount);
                chargeItems.Add(data);
            }

            // Gives one JSON array with one object per id, in list order, so two ids produce a
            // two-element array.
            var chargeStr = UCommonModule.Json.Serialize(chargeItems);

            mJava.CallStatic("sendViewCharges", new object[] {pageName, chargeStr});
        }

        public override void SendCallCharge(string pageName, int chargeId)
        {
            if (mJava == null)
                return;

            GP_ChargeItem item = U3DPayConfig.GetPayItem(chargeId);
            var data = new Dictionary<string, string>();           
            data.Add("id", item.chargeName);
            data.Add("name", item.chargeDesc);
            data.Add("index", "" + item.chargeIndex);
            data.Add("price", "" + item.chargeAmount);
            // Unlike SendViewCharges, this sends a single JSON object rather than an array.
            var chargeStr = UCommonModule.Json.Serialize(data);

            mJava.CallStatic("sendCallCharge", new object[] { pageName, chargeStr });
        }

        public override void SendChargeSuccess(string pageName, int chargeId)
        {
            if (mJava == null)
                return;

            GP_ChargeItem item = U3DPayConfig.GetPayItem(chargeId);
            var data = new Dictionary<string, string>();           
            data.Add("id", item.chargeName);
            data.Add("name", item.chargeDesc);
            data.Add("index", "" + item.chargeIndex);
            data.Add("price", "" + item.chargeAmount);
            var chargeStr = UCommonModule.Json.Serialize(data);        

            mJava.CallStatic("sendChargeSuccess", new object[] { pageName, chargeStr });
        }
    }
}
