// Stand-in for the game's back ends (the PR game server, the promo server and the Facebook Graph API), not the real services.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace Stubs
{
	/// <summary>
	/// One HTTP program on 127.0.0.1 that answers for every back end by the request's Host header.
	/// </summary>
	public static class StubServer
	{
		public const int DefaultPort = 8630;

		/// <summary>
		/// Starts listening on http://127.0.0.1:port (0 picks a free port; read it from app.Urls) and
		/// returns once listening. The caller stops it with StopAsync or Dispose.
		/// </summary>
		public static WebApplication Start(int port, string seedPath = null)
		{
			var backend = new Backend(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
			var builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
			builder.WebHost.UseKestrelCore();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			var app = builder.Build();
			app.Run(backend.Handle);
			app.StartAsync().GetAwaiter().GetResult();
			return app;
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
			var app = Start(port, args.Length > 1 ? args[1] : null);
			Console.WriteLine("Stub back ends listening on " + string.Join(", ", app.Urls));
			app.WaitForShutdown();
		}
	}

	/// <summary>Query and form fields of one request, merged; a missing field reads as "".</summary>
	public class Params : Dictionary<string, string>
	{
		public string V(string key) { return TryGetValue(key, out var v) ? v : ""; }
		public int Int(string key, int fallback) { return int.TryParse(V(key), out var n) ? n : fallback; }
	}

	public class Reply
	{
		public int Status = 200;
		public string Type = "application/json";
		public byte[] Body;

		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static Reply Json(object o, int status = 200)
		{
			return new Reply { Status = status, Body = JsonSerializer.SerializeToUtf8Bytes(o, Options) };
		}

		public static Reply Msg(string message, int status = 200)
		{
			return Json(new Dictionary<string, object> { ["message"] = message }, status);
		}

		public static Reply Text(string text, string type = "text/plain")
		{
			return new Reply { Type = type + "; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };
		}

		public static readonly Reply Image = new Reply { Type = "image/png", Body = BlankPng() };

		/// <summary>A 2x2 white PNG: signature, IHDR, one zlib IDAT of filter byte + RGBA rows, IEND.</summary>
		static byte[] BlankPng()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { 0, 0, 0, 2, 0, 0, 0, 2, 8, 6, 0, 0, 0 });
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				for (int row = 0; row < 2; row++)
					z.Write(new byte[] { 0, 255, 255, 255, 255, 255, 255, 255, 255 });
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteBigEndian(s, (uint)data.Length);
			s.Write(body);
			WriteBigEndian(s, ~crc);
		}

		static void WriteBigEndian(Stream s, uint n)
		{
			s.Write(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n });
		}
	}

	public partial class Backend
	{
		const string GameHost = "api.gameservice.example";
		const string PromoHost = "api.promo-service.example";
		const string GraphHost = "graph.facebook.com";

		public async Task Handle(HttpContext ctx)
		{
			var req = ctx.Request;
			string host = req.Host.Host.ToLowerInvariant();
			string path = req.Path.Value ?? "/";
			Reply reply;
			try
			{
				var p = new Params();
				foreach (var q in req.Query)
					p[q.Key] = q.Value.ToString();
				Upload upload = null;
				if (req.HasFormContentType)
				{
					var form = await req.ReadFormAsync();
					foreach (var f in form)
						p[f.Key] = f.Value.ToString();
					foreach (var file in form.Files)
						upload = new Upload { Field = file.Name, Bytes = file.Length };
				}
				lock (this)
					reply = Route(req.Method.ToUpperInvariant(), host, path, req.QueryString.Value, p, upload);
			}
			catch (Exception e)
			{
				reply = Reply.Msg(e.GetType().Name + ": " + e.Message, 500);
			}
			Console.WriteLine(req.Method + " " + host + " " + path + " " + reply.Status);
			ctx.Response.StatusCode = reply.Status;
			ctx.Response.ContentType = reply.Type;
			await ctx.Response.Body.WriteAsync(reply.Body);
		}

		Reply Route(string method, string host, string path, string query, Params p, Upload upload)
		{
			string lower = path.ToLowerInvariant();
			// Every image path, Graph's /picture edge included, gets this same blank PNG, where
			// Graph redirects /picture to the user's profile image.
			if (lower.EndsWith(".png") || lower.EndsWith(".jpg") || lower.EndsWith(".jpeg") || lower.EndsWith(".gif") || lower.Contains("/picture"))
				return Reply.Image;
			string route = path.Trim('/');
			Reply reply = null;
			if (host == GameHost)
				reply = Game(method, route, p, "http://" + host + path + query);
			else if (host == PromoHost)
				reply = Promo(route, p);
			else if (host == GraphHost)
				reply = Graph(method, route, p, upload);
			return reply ?? Reply.Msg("Nothing at " + method + " " + host + path, 404);
		}
	}
}
