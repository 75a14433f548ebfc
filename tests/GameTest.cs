// What every test shares: a new start of the example's scene in a folder of its own, with what it prints kept.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly string sFolder = Directory.CreateTempSubdirectory().FullName;
	readonly string sOldFolder = Directory.GetCurrentDirectory();
	readonly TextWriter oldOut = Console.Out;
	protected readonly StringWriter Output = new StringWriter();

	protected GameTest()
	{
		Directory.SetCurrentDirectory(sFolder);
		Console.SetOut(Output);
		UnityEngine.Random.InitState(7);
		InAppStore.bPaidForTest = false;
		GameScene.Start();
	}

	public void Dispose()
	{
		Console.SetOut(oldOut);
		Directory.SetCurrentDirectory(sOldFolder);
		Directory.Delete(sFolder, true);
	}

	protected static GameParameter Game { get { return GameParameter.instace; } }
	protected static EnvironManager Environ { get { return EnvironManager.instace; } }
	protected static GameObject Find(string name) { return Engine.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) {
			Program.Command(line);
		}
	}

	// From the start of level 0 through the intro and the help panel's quick start, a ball glued on the bat.
	protected static void Play()
	{
		Run("frames 30", "click IntroStory_Button", "frames 600", "click Help_Start");
	}

	// From play through the pause menu's main-menu button: the main menu shown.
	protected static void Menu()
	{
		Play();
		Run("click Hud_Pause", "click Pause_MainMenu", "frames 1");
	}

	// What was printed since the last call.
	protected string Printed()
	{
		string s = Output.ToString();
		Output.GetStringBuilder().Clear();
		return s;
	}
}
