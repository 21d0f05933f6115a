// Stand-in for the Unity engine (namespace UnityEngine): only the members the game calls.
// This file: Time, Input, Random, Debug, Application, PlayerPrefs, Resources, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine;

public static class Time {
	public static float time => (float)Host.now;
	public static float deltaTime => Host.delta;
}

public enum KeyCode { None = 0, Escape = 27 }

public static class Input {
	// True during the one frame after Host.PressKey(key).
	public static bool GetKeyDown (KeyCode key) => Host.keysDown.Contains (key);
}

public static class Random {
	static readonly System.Random rng = new System.Random ();

	public static int Range (int min, int max) => min >= max ? min : rng.Next (min, max);
	public static float Range (float min, float max) => min + (max - min) * (float)(rng.Next (0, int.MaxValue) / (double)(int.MaxValue - 1));
}

public static class Debug {
	static string Text (object message) => message == null ? "Null" : message.ToString ();

	public static void Log (object message) => Console.Out.WriteLine (Text (message));
	public static void LogWarning (object message) => Console.Out.WriteLine ("Warning: " + Text (message));
	public static void LogError (object message) => Console.Out.WriteLine ("Error: " + Text (message));
}

public static class Application {
	public static readonly List<string> openedURLs = new List<string> ();
	public static bool quitRequested;

	public static string bundleIdentifier { get; set; } = "com.cyvarel.fairy.princess";
	/// <summary>
	/// Always false here. Unity gives true when the game runs inside the Editor.
	/// </summary>
	public static bool isEditor => false;

	/// <summary>
	/// The URL is only printed and recorded. Unity hands it to the system's browser or handler.
	/// </summary>
	public static void OpenURL (string url) {
		Console.Out.WriteLine ("Application.OpenURL: " + url);
		openedURLs.Add (url);
	}

	/// <summary>
	/// Only a flag is set, and frames keep running afterwards. Unity closes the running player.
	/// </summary>
	public static void Quit () {
		Console.Out.WriteLine ("Application.Quit");
		quitRequested = true;
	}
}

// A JSON dictionary in FilePath, loaded on first use and written on every change.
public static class PlayerPrefs {
	static string filePath = "game.prefs";
	static Dictionary<string, string> data;

	public static string FilePath { get => filePath; set { filePath = value; data = null; } }

	static Dictionary<string, string> Data {
		get {
			if (data != null)
				return data;
			data = new Dictionary<string, string> ();
			try {
				if (File.Exists (filePath))
					data = JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (filePath)) ?? data;
			} catch (JsonException) {
				Debug.LogWarning ("PlayerPrefs: unreadable " + filePath + ", starting empty");
			}
			return data;
		}
	}

	public static string GetString (string key) => GetString (key, "");
	public static string GetString (string key, string defaultValue) => Data.TryGetValue (key, out string v) ? v : defaultValue;
	public static bool HasKey (string key) => Data.ContainsKey (key);

	/// <summary>
	/// Each change rewrites the whole file at once. Unity keeps changes in memory until Save is
	/// called or the game quits normally.
	/// </summary>
	public static void SetString (string key, string value) { Data [key] = value; Save (); }
	public static void DeleteAll () { Data.Clear (); Save (); }

	public static void Save () => File.WriteAllText (filePath, JsonSerializer.Serialize (Data, new JsonSerializerOptions { WriteIndented = true }));
}

// Resources/<path>.png gives a Texture2D sized from its IHDR, <path>.wav an AudioClip; else null.
public static class Resources {
	static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

	public static Object Load (string path) {
		if (loaded.TryGetValue (path, out Object cached) && cached != null)
			return cached;
		string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
		Object asset;
		if (File.Exists (file + ".png"))
			asset = LoadPng (file + ".png");
		else if (File.Exists (file + ".wav"))
			asset = LoadWav (file + ".wav");
		else
			return null;
		asset.name = path;
		loaded [path] = asset;
		return asset;
	}

	static Texture2D LoadPng (string file) {
		byte[] b = new byte[24];
		using (FileStream s = File.OpenRead (file))
			s.ReadExactly (b, 0, Math.Min (24, (int)s.Length));
		return new Texture2D (BigEndian (b, 16), BigEndian (b, 20));
	}

	static int BigEndian (byte[] b, int at) => b [at] << 24 | b [at + 1] << 16 | b [at + 2] << 8 | b [at + 3];

	static AudioClip LoadWav (string file) {
		byte[] b = File.ReadAllBytes (file);
		int byteRate = 0, dataSize = 0;
		for (int at = 12; at + 8 <= b.Length;) {
			string id = System.Text.Encoding.ASCII.GetString (b, at, 4);
			int size = BitConverter.ToInt32 (b, at + 4);
			if (id == "fmt " && at + 16 <= b.Length)
				byteRate = BitConverter.ToInt32 (b, at + 16);
			else if (id == "data")
				dataSize = size;
			at += 8 + size + (size & 1);
		}
		return new AudioClip { length = byteRate > 0 ? dataSize / (float)byteRate : 0f };
	}
}

// The request runs synchronously in the constructor. Only loopback hosts are reached: any other
// host fails with an error and nothing leaves the machine.
public sealed class WWW {
	static readonly HttpClient client = new HttpClient (new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds (10) };

	public string text { get; private set; } = "";
	public string error { get; private set; }
	public bool isDone { get; private set; }

	public WWW (string url, byte[] postData, Dictionary<string, string> headers) {
		try {
			var uri = new Uri (url);
			if (!uri.IsLoopback)
				throw new InvalidOperationException ("blocked: " + uri.Host + " is not a loopback host");
			using var request = new HttpRequestMessage (postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null)
				request.Content = new ByteArrayContent (postData);
			// Content-Type belongs to the content; a GET has none, so it is left out there.
			foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string> ())
				if (string.Equals (h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
					request.Content?.Headers.TryAddWithoutValidation (h.Key, h.Value);
				else
					request.Headers.TryAddWithoutValidation (h.Key, h.Value);
			using HttpResponseMessage response = client.Send (request);
			text = new StreamReader (response.Content.ReadAsStream ()).ReadToEnd ();
			error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
		} catch (Exception e) {
			error = e.Message;
		}
		isDone = true;
	}
}
