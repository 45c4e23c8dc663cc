// Platform pushes of the SmartFox side of the game-server stand-in: in-app notifications to every logged-in user.
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class SfsSide
	{
		/// <summary>Sends an extension message (cmd, response) outside any room to every logged-in user; returns how many got it.</summary>
		public int PushAll(string cmd, JsonNode response)
		{
			lock (sync)
			{
				int n = 0;
				foreach (SfsUser u in users)
				{
					if (u.Account == null) continue;
					Send(u, Ext(cmd, response, null));
					n++;
				}
				return n;
			}
		}
	}
}
