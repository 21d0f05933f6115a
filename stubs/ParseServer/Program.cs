// Stand-in for the Parse REST server (parseapi.back4app.com) that serves the game's ad configuration.
// It answers GET /classes/<Class>?where={...} from a JSON data file ({"<Class>": [rows]}) with
// {"results":[rows whose fields equal every field of where]}, on 127.0.0.1 only, and refuses
// requests without the application id and REST API key it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class ParseServer
{
	readonly string dataFile;
	readonly string appId;
	readonly string restKey;
	HttpListener listener;
	Thread thread;
	int requestCount;

	public ParseServer (string dataFile, string appId, string restKey)
	{
		this.dataFile = dataFile;
		this.appId = appId;
		this.restKey = restKey;
	}

	// The port listened on; Start(0) picks a free one.
	public int Port { get; private set; }

	// Requests received so far, refused ones included.
	public int RequestCount { get { return requestCount; } }

	public void Start (int port)
	{
		if (port == 0) {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}
		Port = port;
		listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		thread = new Thread (Serve) { IsBackground = true, Name = "ParseServer" };
		thread.Start ();
	}

	public void Stop ()
	{
		if (listener == null)
			return;
		listener.Close ();
		thread.Join ();
		listener = null;
	}

	void Serve ()
	{
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext ();
			} catch (Exception) {
				return; // closed by Stop
			}
			Interlocked.Increment (ref requestCount);
			int status;
			string body;
			try {
				Answer (context.Request, out status, out body);
			} catch (Exception e) {
				status = 500;
				body = Error (1, e.Message);
			}
			Console.WriteLine ("[Parse stand-in] " + context.Request.HttpMethod + " " + context.Request.RawUrl + " -> " + status);
			byte[] bytes = Encoding.UTF8.GetBytes (body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			try {
				context.Response.OutputStream.Write (bytes, 0, bytes.Length);
				context.Response.Close ();
			} catch (Exception) {
				// the client went away
			}
		}
	}

	void Answer (HttpListenerRequest request, out int status, out string body)
	{
		if (request.Headers ["X-Parse-Application-Id"] != appId || request.Headers ["X-Parse-REST-API-Key"] != restKey) {
			status = 401;
			body = Error (0, "unauthorized");
			return;
		}
		string path = request.Url.AbsolutePath;
		// Parse also answers POST, PUT and DELETE, and fetches one object at
		// /classes/<Class>/<objectId>. Here everything but a GET is refused, and an objectId path
		// is read as part of the class name, so it finds no rows unless the data file has a class
		// of exactly that name.
		if (request.HttpMethod != "GET" || !path.StartsWith ("/classes/") || path.Length == "/classes/".Length) {
			status = 404;
			body = Error (0, "only GET /classes/ClassName is served");
			return;
		}
		string className = Uri.UnescapeDataString (path.Substring ("/classes/".Length));

		Dictionary<string, string> where = new Dictionary<string, string> ();
		string whereText = request.QueryString ["where"];
		if (whereText != null) {
			try {
				using (JsonDocument doc = JsonDocument.Parse (whereText)) {
					if (doc.RootElement.ValueKind != JsonValueKind.Object)
						throw new JsonException ("where is not an object");
					foreach (JsonProperty field in doc.RootElement.EnumerateObject ())
						where [field.Name] = Canonical (field.Value);
				}
			} catch (JsonException) {
				status = 400;
				body = Error (102, "invalid where: " + whereText);
				return;
			}
		}

		// Every matching row is returned, and the limit, skip, order and keys parameters are
		// ignored. Parse caps a query at 100 results unless limit says otherwise.
		List<string> results = new List<string> ();
		using (JsonDocument data = JsonDocument.Parse (File.ReadAllText (dataFile))) {
			JsonElement rows;
			if (data.RootElement.TryGetProperty (className, out rows)) {
				foreach (JsonElement row in rows.EnumerateArray ()) {
					if (Matches (row, where))
						results.Add (Canonical (row));
				}
			}
		}
		status = 200;
		body = "{\"results\":[" + string.Join (",", results) + "]}";
	}

	static bool Matches (JsonElement row, Dictionary<string, string> where)
	{
		foreach (KeyValuePair<string, string> field in where) {
			JsonElement value;
			// A where field matches only when its compact JSON text equals the row's. Parse reads
			// operators such as $gt or $in inside a where value, but here they are compared as a
			// plain object, so no row matches them.
			if (!row.TryGetProperty (field.Key, out value) || Canonical (value) != field.Value)
				return false;
		}
		return true;
	}

	// The value's JSON text, written compactly, so equal values compare equal as text.
	static string Canonical (JsonElement value)
	{
		return JsonSerializer.Serialize (value);
	}

	static string Error (int code, string message)
	{
		return JsonSerializer.Serialize (new Dictionary<string, object> { { "code", code }, { "error", message } });
	}
}

static class Program
{
	// dotnet run --project stubs/ParseServer [-- --port 8337 --data data.json --settings settings.json]
	static void Main (string[] args)
	{
		string settingsFile = Path.Combine (AppContext.BaseDirectory, "settings.json");
		string dataFile = Path.Combine (AppContext.BaseDirectory, "data.json");
		string port = null;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args [i] == "--port")
				port = args [i + 1];
			else if (args [i] == "--data")
				dataFile = args [i + 1];
			else if (args [i] == "--settings")
				settingsFile = args [i + 1];
			else {
				Console.Error.WriteLine ("usage: ParseServer [--port N] [--data FILE] [--settings FILE]");
				Environment.Exit (2);
			}
		}

		string appId, restKey;
		int defaultPort;
		using (JsonDocument settings = JsonDocument.Parse (File.ReadAllText (settingsFile))) {
			appId = settings.RootElement.GetProperty ("applicationId").GetString ();
			restKey = settings.RootElement.GetProperty ("restApiKey").GetString ();
			defaultPort = settings.RootElement.GetProperty ("port").GetInt32 ();
		}

		ParseServer server = new ParseServer (Path.GetFullPath (dataFile), appId, restKey);
		server.Start (port == null ? defaultPort : int.Parse (port));
		Console.WriteLine ("[Parse stand-in] serving " + Path.GetFullPath (dataFile) + " on http://127.0.0.1:" + server.Port + "/ (Ctrl+C stops)");

		ManualResetEventSlim stop = new ManualResetEventSlim ();
		Console.CancelKeyPress += (sender, e) => {
			e.Cancel = true;
			stop.Set ();
		};
		stop.Wait ();
		server.Stop ();
	}
}
