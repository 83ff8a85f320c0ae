// Stand-in for the game's score web service (GameManager.SendScore): answers
// GET /Service/UserService/SetScore?ht=<JSON with nickname, email, score, appid, UDID> on
// 127.0.0.1:11148, keeps each nickname's last score in scores.txt (working folder; one
// "nickname<TAB>score" line each) and answers <string>score</string>, or an empty body when the
// request cannot be read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

public static class Program
{
	const string Store = "scores.txt";

	public static void Main()
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:11148/");
		listener.Start();
		Console.WriteLine("Score service on 127.0.0.1:11148, scores in " + Path.GetFullPath(Store));
		while (true)
		{
			var context = listener.GetContext();
			string answer = "";
			try { answer = Handle(context.Request); }
			catch (Exception e) { Console.WriteLine("Unreadable request: " + e.Message); }
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static string Handle(HttpListenerRequest request)
	{
		if (request.Url.AbsolutePath != "/Service/UserService/SetScore") return "";
		string ht = request.QueryString["ht"];
		if (ht == null) return "";
		var json = JsonDocument.Parse(ht).RootElement;
		string nickname = json.GetProperty("nickname").GetString();
		int score = json.GetProperty("score").GetInt32();
		if (string.IsNullOrEmpty(nickname) || nickname.IndexOfAny(new[] { '\t', '\r', '\n' }) >= 0) return "";
		var scores = File.Exists(Store)
			? File.ReadAllLines(Store).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();
		scores[nickname] = score.ToString();
		File.WriteAllLines(Store, scores.Select(p => p.Key + "\t" + p.Value));
		Console.WriteLine(nickname + " " + score);
		return "<?xml version=\"1.0\" encoding=\"utf-8\"?><string>" + scores[nickname] + "</string>";
	}
}
