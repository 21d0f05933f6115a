using System;
using System.IO;
using ChartboostSDK;
using Prime31;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game in the player, as `dotnet run --project example` does, with its
/// own PlayerPrefs file, an unpaid billing and the game's output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	// Nothing listens there: the ad configuration fetch fails at once.
	protected const string NoAdServer = "http://127.0.0.1:1/";

	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected Player player;

	protected GameTest()
	{
		Console.SetOut(log);
		Host.Reset();
		PlayerPrefs.FilePath = prefsFile;
		GoogleIAB.resetForTest();
		Chartboost.shown.Clear();
	}

	protected Player Boot(string adServer = NoAdServer)
	{
		player = new Player(prefsFile, adServer);
		player.Boot();
		return player;
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands)
			player.Execute(command);
	}

	protected GameObject Obj(string name) => player.Find(name);

	protected T Comp<T>(string name) where T : Component => player.Find(name).GetComponent<T>();

	protected string Top => player.Top == null ? null : player.Top.GetType().Name;

	protected string Texture(string name) => Comp<UITexture>(name).mainTexture?.name;

	public virtual void Dispose()
	{
		Console.SetOut(console);
		Host.Reset();
		File.Delete(prefsFile);
	}
}
