// Stand-in for the game's back ends (the PR game server, the promo server and the Facebook Graph API), not the real services.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs
{
	/// <summary>
	/// The Facebook Graph API: seed users signed in with server-issued tokens, their friends, and
	/// what they post (feed, photos, Open Graph actions, app requests).
	/// </summary>
	public partial class Backend
	{
		static readonly Dictionary<string, object> BadToken = new Dictionary<string, object>
		{
			["error"] = new Dictionary<string, object> { ["message"] = "Invalid OAuth access token.", ["type"] = "OAuthException", ["code"] = 190 },
		};

		string Issue(string userId)
		{
			string token = NewKey();
			tokens[token] = userId;
			return token;
		}

		Reply Graph(string method, string path, Params p, Upload upload)
		{
			// Graph has no such endpoint; here a seed user picked by id or name, or the first seed
			// user when none is named, gets a new token with no credentials checked.
			if (path == "login")
			{
				var who = p.V("user") == "" ? seed.users.FirstOrDefault() : FindUser(p.V("user"));
				if (who == null)
					return Reply.Msg("No such user: " + p.V("user"), 404);
				return Reply.Json(new { access_token = Issue(who.id), id = who.id });
			}
			if (path == "oauth/access_token")
			{
				// Only fb_exchange_token is checked here; Graph also requires grant_type,
				// client_id and client_secret for this exchange.
				if (!tokens.TryGetValue(p.V("fb_exchange_token"), out var owner))
					return Reply.Json(BadToken, 400);
				return Reply.Text("access_token=" + Issue(owner) + "&expires=5183999");
			}
			// The game reads an invalid token from the body of a successful fql answer
			// (PR_Facebook.CallbackInstalledFriendsList), so only that one answers 200.
			if (!tokens.TryGetValue(p.V("access_token"), out var me))
				return Reply.Json(BadToken, path == "fql" ? 200 : 400);
			if (path == "logout")
			{
				tokens.Remove(p.V("access_token"));
				return Reply.Json(new { success = true });
			}
			if (path == "fql")
			{
				// The query text is ignored: every fql call answers with the token user's friends
				// who use the app, whereas Graph runs the FQL query it is sent.
				var data = FriendsOf(me).Where(Installed).Select(f => new Dictionary<string, object>
				{
					["uid"] = long.Parse(f.id), ["name"] = f.name, ["pic_square"] = "https://" + GraphHost + "/" + f.id + "/picture",
				});
				return Reply.Json(new { data });
			}

			var seg = path.Split('/');
			string id = seg[0] == "me" ? me : seg[0];
			if (seg.Length == 1)
			{
				var request = posts.FirstOrDefault(x => x.Kind == "apprequests" && x.Id == id);
				if (request != null && (method == "DELETE" || p.V("method").ToLowerInvariant() == "delete"))
				{
					posts.Remove(request);
					return Reply.Json(new { success = true });
				}
				if (request != null)
					return Reply.Json(RequestJson(request));
				var u = FindUser(id);
				if (u == null)
					return null;
				return Reply.Json(new { id = u.id, name = u.name, email = u.email, link = "https://www.facebook.com/profile.php?id=" + u.id });
			}
			if (seg.Length != 2 || FindUser(id) == null)
				return null;
			string edge = seg[1];
			if (edge == "friends")
				return Reply.Json(new { data = FriendsOf(id).Select(f => new { id = f.id, name = f.name }) });
			if (edge != "feed" && edge != "photos" && edge != "apprequests" && !edge.Contains(':'))
				return null;
			if (method == "GET")
			{
				var mine = posts.Where(x => x.Kind == edge && x.Owner == id);
				return Reply.Json(new { data = mine.Select(x => edge == "apprequests" ? RequestJson(x) : PostJson(x)) });
			}

			var fields = p.Where(kv => kv.Key != "access_token").ToDictionary(kv => kv.Key, kv => kv.Value);
			if (edge == "apprequests")
			{
				// One request per recipient from the token's user; no "to" means all friends.
				var to = p.V("to") == "" ? FriendsOf(me) : SplitIds(p.V("to")).Select(FindUser).Where(x => x != null).ToList();
				var made = to.Select(r => new Post { Id = NewGraphId(), Kind = edge, Owner = r.id, From = me, Fields = fields, Created = DateTime.UtcNow }).ToList();
				posts.AddRange(made);
				return Reply.Json(new { request = made.Count > 0 ? made[0].Id : "", to = to.Select(r => r.id) });
			}
			if (edge == "photos" && (upload == null || upload.Field != "source"))
				return Reply.Json(new { error = new { message = "(#324) Requires upload file", type = "OAuthException", code = 324 } }, 400);
			var post = new Post { Id = (edge == "feed" ? id + "_" : "") + NewGraphId(), Kind = edge, Owner = id, From = me, Fields = fields, Bytes = upload?.Bytes ?? 0, Created = DateTime.UtcNow };
			posts.Add(post);
			if (edge == "photos")
				return Reply.Json(new { id = post.Id, post_id = id + "_" + post.Id });
			return Reply.Json(new { id = post.Id });
		}

		string NewGraphId() { return (900000000 + NextId("graph")).ToString(); }

		Dictionary<string, object> PostJson(Post x)
		{
			var json = new Dictionary<string, object>(x.Fields.ToDictionary(kv => kv.Key, kv => (object)kv.Value));
			json["id"] = x.Id;
			json["from"] = new { id = x.From, name = FindUser(x.From)?.name ?? "" };
			json["created_time"] = Time(x.Created);
			if (x.Kind == "photos")
				json["bytes"] = x.Bytes;
			return json;
		}

		Dictionary<string, object> RequestJson(Post x)
		{
			return new Dictionary<string, object>
			{
				["id"] = x.Id,
				["application"] = new { name = seed.app.GetValueOrDefault("name", ""), @namespace = seed.app.GetValueOrDefault("namespace", ""), id = seed.app.GetValueOrDefault("id", "") },
				["to"] = new { name = FindUser(x.Owner)?.name ?? "", id = x.Owner },
				["from"] = new { name = FindUser(x.From)?.name ?? "", id = x.From },
				["message"] = x.Fields.GetValueOrDefault("message", ""),
				["created_time"] = Time(x.Created),
			};
		}
	}
}
