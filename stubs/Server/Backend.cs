// Stand-in for the game's back ends (the PR game server, the promo server and the Facebook Graph API), not the real services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;

namespace Stubs
{
	/// <summary>
	/// Everything the back ends know: the seed file plus all that was posted, kept in memory.
	/// </summary>
	public partial class Backend
	{
		public class Seed
		{
			public GameInfo game = new GameInfo();
			public Dictionary<string, string> app = new Dictionary<string, string>();
			public List<User> users = new List<User>();
			public List<string[]> friends = new List<string[]>();
			public List<Dictionary<string, string>> challenges = new List<Dictionary<string, string>>();
			public List<Dictionary<string, string>> apps = new List<Dictionary<string, string>>();
		}
		public class GameInfo { public int id; public string app_key = "", name = ""; }
		public class User { public string id = "", name = "", email = ""; public bool installed; }

		public class Gamer
		{
			public int Id;
			public string Name = "", Email = "", FacebookId = "", Key = "", Ios = "", Android = "", Wp8 = "", Blackberry = "";
			public DateTime Created, Updated;
		}
		/// <summary>A score (Data a number) or a scores array (Data "3,7,12") of one gamer for one desc.</summary>
		public class Score { public int Id; public Gamer Gamer; public bool IsArray; public string Desc, Data; public DateTime Created, Updated, Expired; }
		/// <summary>Game prefs (Kind "prefs") or a custom object (Kind "object") of one gamer for one desc.</summary>
		public class Entry { public int Id; public Gamer Gamer; public string Kind, Desc, Data; public DateTime Created, Updated; }
		public class Challenge { public int Id; public string Desc; public DateTime Started, Created, Updated; }
		public class Push { public string Recipient, Message; public DateTime Created; }
		/// <summary>Graph objects: feed posts, photos, Open Graph actions and app requests.</summary>
		public class Post { public string Id, Kind, Owner, From; public Dictionary<string, string> Fields; public long Bytes; public DateTime Created; }
		public class Upload { public string Field; public long Bytes; }

		readonly Seed seed;
		readonly List<Gamer> gamers = new List<Gamer>();
		readonly List<Score> scores = new List<Score>();
		readonly List<Entry> entries = new List<Entry>();
		readonly List<Challenge> challenges = new List<Challenge>();
		readonly List<Push> pushes = new List<Push>();
		readonly List<Post> posts = new List<Post>();
		readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
		readonly Dictionary<string, int[]> counts = new Dictionary<string, int[]>();
		readonly Dictionary<string, int> lastIds = new Dictionary<string, int>();

		public Backend(string seedPath)
		{
			var options = new JsonSerializerOptions { IncludeFields = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), options);
			foreach (var c in seed.challenges)
				challenges.Add(new Challenge { Id = NextId("challenge"), Desc = c["challenge_desc"], Started = ParseTime(c["started_at"]), Created = DateTime.UtcNow, Updated = DateTime.UtcNow });
		}

		int NextId(string kind)
		{
			lastIds.TryGetValue(kind, out int last);
			return lastIds[kind] = last + 1;
		}

		static string NewKey() { return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(); }

		/// <summary>ISO 8601 in UTC, which PR_Utility.ParseDate reads in any culture.</summary>
		static string Time(DateTime t) { return t.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture); }

		/// <summary>Reads a posted date (ISO or the game's culture's DateTime.ToString()); times without a zone are local.</summary>
		static DateTime ParseTime(string text)
		{
			var style = DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal;
			if (DateTime.TryParse(text, CultureInfo.CurrentCulture, style, out var t) || DateTime.TryParse(text, CultureInfo.InvariantCulture, style, out t))
				return t;
			return DateTime.UtcNow;
		}

		static List<string> SplitIds(string list) { return list.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList(); }

		User FindUser(string idOrName)
		{
			return seed.users.FirstOrDefault(u => u.id == idOrName || string.Equals(u.name, idOrName, StringComparison.OrdinalIgnoreCase));
		}

		List<User> FriendsOf(string id)
		{
			var ids = seed.friends.Where(f => f.Contains(id)).Select(f => f[0] == id ? f[1] : f[0]);
			return ids.Select(FindUser).Where(u => u != null).ToList();
		}

		/// <summary>A user uses the app if the seed says so or a gamer was made for them.</summary>
		bool Installed(User u) { return u.installed || gamers.Any(g => g.FacebookId == u.id); }
	}
}
