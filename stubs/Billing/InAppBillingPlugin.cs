// A plain stand-in for the store billing plug-in (the Java class that InAppPurchaseHandlerPlugin reaches): it
// answers the game's calls on the next frame, as the plug-in's UnitySendMessage does, finds every product it is asked
// about and leaves every purchase unpaid (cancelled in the store), unless a test's own call has set Paid.
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace Billing
{
	public class InAppBillingPlugin : MonoBehaviour
	{
		public const string JavaClass = "com.iproinc.inappbilling.plugin.InAppBillingPlugin";

		// Set only by a test's own code: the Player and the game's settings have no way to it.
		public static bool Paid;

		static InAppBillingPlugin live;
		static int orders;
		string target, method;
		readonly Queue<string> answers = new Queue<string>();

		// A call the game makes on the plug-in's instance (InAppPurchaseHandlerPlugin).
		internal static void Call(string name, object[] args)
		{
			if (live == null)
			{
				GameObject go = new GameObject("InAppBillingPlugin");
				DontDestroyOnLoad(go);
				live = go.AddComponent<InAppBillingPlugin>();
			}
			switch (name)
			{
			case "InitService":
				live.target = (string)args[0];
				live.method = (string)args[1];
				live.Answer(1, 200, null);
				break;
			case "GetProducts":
				JSONNode found = JSON.Parse("{}");
				found.Add("valid", JSON.Parse((string)args[0])["products"]);
				live.Answer(2, 200, found);
				break;
			case "BuyProduct":
				if (!Paid)
				{
					live.Answer(3, 805, null);
					break;
				}
				JSONNode product = JSON.Parse((string)args[0])["products"][0];
				JSONNode receipt = JSON.Parse("{}");
				receipt.Add("order_id", "GPA.STANDIN-" + (++orders));
				receipt.Add("product_id", product["product_id"].Value);
				receipt.Add("purchase_time", System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString());
				receipt.Add("purchase_state", "0");
				receipt.Add("token", "stand-in-receipt-" + orders);
				receipt.Add("payload", product["payload"].Value);
				JSONNode bought = JSON.Parse("{\"receipts\":[]}");
				bought["receipts"].Add(receipt);
				live.Answer(3, 200, bought);
				break;
			case "DeInitPlugin":
				live.target = null;
				live.answers.Clear();
				break;
			}
		}

		void Answer(int type, int status, JSONNode products)
		{
			JSONNode a = JSON.Parse("{}");
			a.Add("response_type", type.ToString());
			a.Add("status_code", status.ToString());
			if (products != null)
				a.Add("products", products);
			answers.Enqueue(a.ToString());
			Engine.AddPending(() => answers.Count > 0);
		}

		void Update()
		{
			while (answers.Count > 0)
			{
				string a = answers.Dequeue();
				GameObject to = target == null ? null : GameObject.Find(target);
				if (to != null)
					to.SendMessage(method, a);
			}
		}
	}
}
