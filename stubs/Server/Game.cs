// Stand-in for the game's back ends (the PR game server, the promo server and the Facebook Graph API), not the real services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Stubs
{
	/// <summary>The PR game server and the promo server, in the JSON shapes the game's parsing code reads.</summary>
	public partial class Backend
	{
		Reply Game(string method, string path, Params p, string url)
		{
			var parts = path.Split('/');
			string head = parts[0], tail = parts.Length > 1 ? parts[1] : "";
			bool get = method == "GET";
			if (head == "score" || head == "scores_array")
				return Scores(head == "scores_array", tail, get, p);
			if (head == "game_prefs" || head == "hc_object")
				return Entries(head == "game_prefs" ? "prefs" : "object", tail, p);
			if (parts[parts.Length - 1].StartsWith("fb_story"))
				return StoryPage(p, url);
			var fbGamer = ByFb(p.V("facebook_id"));
			switch (path)
			{
				case "gamer":
					if (get)
						return fbGamer == null ? Reply.Msg("Gamer doesn't exist") : Reply.Json(GamerJson(fbGamer));
					if (p.V("facebook_id") == "")
						return Reply.Msg("facebook_id is required");
					return Reply.Json(GamerJson(SaveGamer(fbGamer, p)));
				case "gamer/is_gamer_exist":
					return Reply.Json(new { exist = fbGamer != null });
				case "gamer/count":
					return Reply.Json(new { count = gamers.Count });
				case "gamer/gamers_list":
					return Reply.Json(Page(gamers, p).Select(GamerJson));
				case "gamer/delete_gamer":
				case "gamer/reset_gamer_data":
					var g = ByKey(p.V("resource_key"));
					if (g == null)
						return Reply.Msg("Gamer doesn't exist");
					scores.RemoveAll(s => s.Gamer == g);
					entries.RemoveAll(e => e.Gamer == g);
					if (tail == "reset_gamer_data")
						return Reply.Msg("Gamer data reset");
					gamers.Remove(g);
					return Reply.Msg("Gamer deleted");
				case "gamer/get_global_rank":
				case "gamer/get_facebook_rank":
					var mine = scores.FirstOrDefault(s => !s.IsArray && s.Gamer == fbGamer && s.Desc == p.V("score_desc"));
					if (mine == null)
						return Reply.Msg("Score doesn't exist");
					var ids = SplitIds(p.V("facebook_ids_list") + "," + p.V("facebook_id"));
					var pool = scores.Where(s => !s.IsArray && s.Desc == mine.Desc && (tail == "get_global_rank" || ids.Contains(s.Gamer.FacebookId)));
					return Reply.Json(new { rank = 1 + pool.Count(s => Value(s) > Value(mine)) });
				case "challenge":
				case "challenge/is_challenge_exist":
				case "challenge/start_challenge":
					var c = challenges.FirstOrDefault(x => x.Desc == p.V("challenge_desc"));
					if (tail == "is_challenge_exist")
						return Reply.Json(new { exist = c != null });
					if (tail == "start_challenge")
					{
						if (c == null)
							challenges.Add(c = new Challenge { Id = NextId("challenge"), Desc = p.V("challenge_desc"), Created = DateTime.UtcNow });
						c.Started = ParseTime(p.V("started_at"));
						c.Updated = DateTime.UtcNow;
					}
					if (c == null)
						return Reply.Msg("Challenge doesn't exist");
					return Reply.Json(new Dictionary<string, object> { ["id"] = c.Id, ["challenge_desc"] = c.Desc, ["started_at"] = Time(c.Started), ["created_at"] = Time(c.Created), ["updated_at"] = Time(c.Updated) });
				case "game/is_game_exist":
					return Reply.Json(new { exist = IsGame(p) });
				case "game/load_game":
					if (!IsGame(p))
						return Reply.Msg("Game doesn't exist");
					return Reply.Json(new { id = seed.game.id, name = seed.game.name, app_key = seed.game.app_key, gamers_count = gamers.Count });
				case "send_push_notification":
					var to = ByFb(p.V("recipient_facebook_id"));
					if (to == null)
						return Reply.Msg("Gamer doesn't exist");
					pushes.Add(new Push { Recipient = to.FacebookId, Message = p.V("message"), Created = DateTime.UtcNow });
					return Reply.Json(new { message = "Notification sent", recipient_facebook_id = to.FacebookId, device_token_android = to.Android });
				case "push_notifications":
					return Reply.Json(pushes.Where(x => x.Recipient == p.V("recipient_facebook_id")).Select(x => new { message = x.Message, created_at = Time(x.Created) }));
			}
			return null;
		}

		Gamer ByFb(string id) { return id == "" ? null : gamers.FirstOrDefault(g => g.FacebookId == id); }
		Gamer ByKey(string key) { return key == "" ? null : gamers.FirstOrDefault(g => g.Key == key); }
		bool IsGame(Params p) { return p.V("game_id") == seed.game.id.ToString() && p.V("app_key") == seed.game.app_key; }

		static IEnumerable<T> Page<T>(IEnumerable<T> list, Params p)
		{
			int limit = p.Int("limit", 0), page = Math.Max(1, p.Int("page", 1));
			return limit <= 0 ? list : list.Skip((page - 1) * limit).Take(limit);
		}

		/// <summary>Insert or update by facebook_id; only fields that were posted change.</summary>
		Gamer SaveGamer(Gamer g, Params p)
		{
			if (g == null)
				gamers.Add(g = new Gamer { Id = NextId("gamer"), FacebookId = p.V("facebook_id"), Key = NewKey(), Created = DateTime.UtcNow });
			if (p.ContainsKey("name")) g.Name = p["name"];
			if (p.ContainsKey("email")) g.Email = p["email"];
			if (p.ContainsKey("device_token_ios")) g.Ios = p["device_token_ios"];
			if (p.ContainsKey("device_token_android")) g.Android = p["device_token_android"];
			if (p.ContainsKey("device_token_wp8")) g.Wp8 = p["device_token_wp8"];
			if (p.ContainsKey("device_token_blackberry")) g.Blackberry = p["device_token_blackberry"];
			g.Updated = DateTime.UtcNow;
			return g;
		}

		static Dictionary<string, object> GamerJson(Gamer g)
		{
			return new Dictionary<string, object>
			{
				["id"] = g.Id, ["name"] = g.Name, ["email"] = g.Email, ["facebook_id"] = g.FacebookId, ["resource_key"] = g.Key,
				["device_token_ios"] = g.Ios, ["device_token_android"] = g.Android, ["device_token_wp8"] = g.Wp8,
				["device_token_blackberry"] = g.Blackberry, ["created_at"] = Time(g.Created), ["updated_at"] = Time(g.Updated),
			};
		}

		/// <summary>The number a score is ranked by: the score, or the sum of a scores array.</summary>
		static double Value(Score s)
		{
			if (s.IsArray)
				return SplitIds(s.Data).Sum(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0);
			return double.TryParse(s.Data, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
		}

		static Dictionary<string, object> ScoreJson(Score s)
		{
			return new Dictionary<string, object>
			{
				["id"] = s.Id, ["gamer_name"] = s.Gamer.Name, ["facebook_id"] = s.Gamer.FacebookId, ["score_desc"] = s.Desc,
				["score_data"] = s.IsArray ? s.Data : Value(s), ["created_at"] = Time(s.Created),
				["expired_at"] = Time(s.Expired), ["updated_at"] = Time(s.Updated),
			};
		}

		/// <summary>score/... and scores_array/...: the same calls over plain scores or comma lists.</summary>
		Reply Scores(bool isArray, string tail, bool get, Params p)
		{
			string desc = p.V("score_desc");
			var ofDesc = scores.Where(s => s.IsArray == isArray && s.Desc == desc).OrderByDescending(Value).ThenBy(s => s.Updated);
			Gamer g;
			switch (tail)
			{
				case "":
					g = ByKey(p.V("gamer_key"));
					if (g == null)
						return Reply.Msg("Gamer doesn't exist");
					var s = ofDesc.FirstOrDefault(x => x.Gamer == g);
					if (get)
						return s == null ? Reply.Msg("Score doesn't exist") : Reply.Json(ScoreJson(s));
					if (s == null)
						scores.Add(s = new Score { Id = NextId(isArray ? "scores_array" : "score"), Gamer = g, IsArray = isArray, Desc = desc, Created = DateTime.UtcNow });
					s.Data = p.V("score_data");
					s.Expired = p.V("expired_at") == "" ? DateTime.UtcNow.AddDays(7) : ParseTime(p.V("expired_at"));
					s.Updated = DateTime.UtcNow;
					return Reply.Json(ScoreJson(s));
				case "friend_scores_list":
				case "friend_scores_array_list":
				case "gamer_facebook_scores_list":
					var ids = SplitIds(p.V("facebook_ids_list") + "," + p.V("facebook_id"));
					return Reply.Json(Page(ofDesc.Where(x => ids.Contains(x.Gamer.FacebookId)), p).Select(ScoreJson));
				case "global_scores_list":
				case "gamer_global_scores_list":
					return Reply.Json(Page(ofDesc, p).Select(ScoreJson));
				case "gamer_scores_list":
				case "gamer_scores_array_list":
					g = ByKey(p.V("resource_key"));
					return Reply.Json(scores.Where(x => x.IsArray == isArray && x.Gamer == g).OrderBy(x => x.Desc).Select(ScoreJson));
				case "delete_score":
				case "delete_scores_array":
				case "delete_score_unsafe":
				case "delete_scores_array_unsafe":
					g = tail.EndsWith("_unsafe") ? ByFb(p.V("facebook_id")) : ByKey(p.V("gamer_key"));
					int removed = scores.RemoveAll(x => x.IsArray == isArray && x.Desc == desc && g != null && x.Gamer == g);
					return removed == 0 ? Reply.Msg("Score doesn't exist") : Reply.Json(new { message = "Score deleted", deleted = removed });
			}
			return null;
		}

		/// <summary>game_prefs/... and hc_object/...: one data string per gamer and desc.</summary>
		Reply Entries(string kind, string tail, Params p)
		{
			var g = ByKey(p.V("gamer_key")) ?? ByFb(p.V("facebook_id"));
			if (g == null)
				return Reply.Msg("Gamer doesn't exist");
			var mine = entries.Where(e => e.Kind == kind && e.Gamer == g);
			string desc = p.V(kind + "_desc");
			var entry = mine.FirstOrDefault(e => e.Desc == desc);
			if (tail.StartsWith("set_"))
			{
				if (entry == null)
					entries.Add(entry = new Entry { Id = NextId(kind), Gamer = g, Kind = kind, Desc = desc, Created = DateTime.UtcNow });
				entry.Data = p.V(kind + "_data");
				entry.Updated = DateTime.UtcNow;
			}
			else if (tail.EndsWith("_list"))
				return Reply.Json(mine.OrderBy(e => e.Desc).Select(EntryJson));
			else if (!tail.StartsWith("get_"))
				return null;
			return entry == null ? Reply.Msg((kind == "prefs" ? "Game prefs" : "Object") + " doesn't exist") : Reply.Json(EntryJson(entry));
		}

		static Dictionary<string, object> EntryJson(Entry e)
		{
			return new Dictionary<string, object>
			{
				["id"] = e.Id, [e.Kind + "_desc"] = e.Desc, [e.Kind + "_data"] = e.Data,
				["created_at"] = Time(e.Created), ["updated_at"] = Time(e.Updated),
			};
		}

		/// <summary>The Open Graph object page named by PR_Connector.GetFBStoryURL: og: tags from the query.</summary>
		static Reply StoryPage(Params p, string url)
		{
			string E(string s) => WebUtility.HtmlEncode(s);
			string prefix = p.V("prefix");
			string html = "<!DOCTYPE html>\n<html>\n<head prefix=\"og: http://ogp.me/ns# fb: http://ogp.me/ns/fb#"
				+ (prefix == "" ? "" : " " + E(prefix) + ": http://ogp.me/ns/fb/" + E(prefix) + "#") + "\">\n"
				+ "<meta property=\"fb:app_id\" content=\"" + E(p.V("fb_app_id")) + "\" />\n"
				+ "<meta property=\"og:type\" content=\"" + E(p.V("type")) + "\" />\n"
				+ "<meta property=\"og:url\" content=\"" + E(url) + "\" />\n"
				+ "<meta property=\"og:title\" content=\"" + E(p.V("title")) + "\" />\n"
				+ "<meta property=\"og:description\" content=\"" + E(p.V("description")) + "\" />\n"
				+ "<meta property=\"og:image\" content=\"" + E(p.V("image") == "" ? "http://" + GameHost + "/fb_story.png" : p.V("image")) + "\" />\n"
				+ "<title>" + E(p.V("title")) + "</title>\n</head>\n<body>" + E(p.V("title")) + "</body>\n</html>\n";
			return Reply.Text(html, "text/html");
		}

		/// <summary>The promo server: its app list from the seed and show/click counts per campaign.</summary>
		Reply Promo(string path, Params p)
		{
			if (path == "campaign/apps")
				return Reply.Json(seed.apps);
			if (!path.StartsWith("analytics/"))
				return null;
			string id = p.V("campaign_id");
			if (!counts.TryGetValue(id, out var n))
				n = counts[id] = new int[2];
			if (path == "analytics/increase_showed_count")
				n[0]++;
			else if (path == "analytics/increase_clicked_count")
				n[1]++;
			else if (path != "analytics/counts")
				return null;
			return Reply.Json(new { campaign_id = id, showed_count = n[0], clicked_count = n[1] });
		}
	}
}
