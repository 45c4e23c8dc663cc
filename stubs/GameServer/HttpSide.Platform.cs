// Platform requests of the game-server stand-in: the location checks, the short URLs that push notifications point at,
// the images under the S3 folder, and a hook a test (or a person, with curl) calls to push an in-app notification over
// SmartFox, as the real server's campaign tool would. Fixed data: world.json "location" and "notifications".
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class HttpSide
	{
		// A 1x1 PNG: every image under /assets/ (avatars, trophies, market images) answers with it.
		static readonly byte[] Png = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

		partial void RegisterPlatform()
		{
			state.HttpPort = port;
			routes[AUTH + "verifylocation"] = CheckLocation;
			routes[AUTH + "validategps"] = CheckLocation;
			foreach (KeyValuePair<string, JsonNode> n in state.World.Raw["notifications"].AsObject())
			{
				JsonNode notif = n.Value;
				routes["/n/" + n.Key] = c => new JsonObject { ["notif"] = notif.DeepClone() };
				routes["/standin/notify/" + n.Key] = c => PushNotification(notif);
			}
		}

		/// <summary>
		/// verifylocation / validategps: AuthResponse.AlertToOptionalPlayMode reads tos and message.opm; in a session
		/// (validategps) the reply carries world.json location.alert, which the client shows as the region-change popup.
		/// </summary>
		JsonNode CheckLocation(Call c)
		{
			JsonObject location = state.World.Raw["location"].AsObject();
			Account a = state.Session(c.Token);
			JsonObject message = new JsonObject { ["opm"] = location["opm"].DeepClone() };
			JsonObject reply = new JsonObject { ["tos"] = state.TosAccepted(c.Str("udid"), a), ["message"] = message };
			JsonObject alert = location["alert"] as JsonObject;
			if (a != null && alert != null)
			{
				reply["type"] = "message";
				foreach (KeyValuePair<string, JsonNode> kv in alert) message[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
			}
			return reply;
		}

		/// <summary>The stand-in's hook: pushes a world notification to every user logged in to SmartFox.</summary>
		JsonNode PushNotification(JsonNode notif)
		{
			int users = state.Sfs.PushAll("Notification", new JsonObject { ["notif"] = notif.DeepClone() });
			return new JsonObject { ["users"] = users };
		}

		/// <summary>Images of the S3 folder (the lobby's s3uri points at this server).</summary>
		JsonNode Image(Call c)
		{
			c.Bytes = Png;
			return null;
		}
	}
}
