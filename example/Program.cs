// Does the engine's part: starts the game's scene, then runs typed commands, one a line, until quit, and prints
// what the game logs and plays as it happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game from the console. Main builds the scene with GameScene.Start, then passes each
/// input line to Command until "quit" is typed, input ends or the engine asks to quit. Command
/// turns a line into frames, button presses, mouse movement, messages or contacts between named
/// active objects, or a report from Show. Show reads the game state, GameScene.Panels and the live
/// blocks, balls, bonuses, spells and ghosts.
/// </summary>
public static class Program
{
	public static void Main()
	{
		GameScene.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Command(line);
		}
	}

	public static void Command(string line)
	{
		// The key is the first word plus the word count, so "frames 10" becomes "frames 2" and
		// "hit Ball Bat" becomes "hit 3". A known word with the wrong number of arguments falls to
		// the default and is reported as unknown.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject a, b;
		switch (word.Length == 0 ? "" : word[0] + " " + word.Length) {
			case "":
				break;
			case "frames 2":
				// The count is cut to an integer, so "2.7" runs 2 frames and a bad or negative
				// number runs none; a quit raised part-way stops the loop.
				for (int i = (int)Number(word[1]); i > 0 && !Engine.QuitRequested; i--) {
					Engine.Frame(GameScene.FrameTime);
				}
				break;
			case "press 2":
				Engine.PressButton(word[1]);
				break;
			case "mouse 2":
				// BatManager reads this Mouse X value to move the bat.
				Engine.SetAxis("Mouse X", Number(word[1]));
				break;
			case "click 2":
				// SendMessage reaches every component on the object, so a button with two handlers
				// runs both.
				Find(word[1])?.SendMessage("OnClick");
				break;
			case "call 3":
				Find(word[1])?.SendMessage(word[2]);
				break;
			case "hit 3":
				if ((a = Find(word[1])) != null && (b = Find(word[2])) != null) {
					Engine.Contact(a, b);
				}
				break;
			case "show 1":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same under any machine locale.
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
			return value;
		}
		Console.WriteLine("not a number: " + text);
		return 0;
	}

	static GameObject Find(string name)
	{
		GameObject go = Engine.Find(name);
		if (go == null) {
			Console.WriteLine("no active object named " + name);
		}
		return go;
	}

	// The active objects below a panel in scene order, less the labels and sprites that are not drawn.
	static void Shown(Transform parent, List<string> shown)
	{
		for (int i = 0; i < parent.childCount; i++) {
			GameObject go = parent.GetChild(i).gameObject;
			// An inactive object is skipped with its whole subtree, while one hidden only by a
			// disabled label or sprite still has its children listed.
			if (!go.activeSelf) {
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if ((label == null || label.enabled) && (sprite == null || sprite.enabled)) {
				shown.Add(go.name + (label != null ? " \"" + label.text + "\"" : ""));
			}
			Shown(go.transform, shown);
		}
	}

	static void Show()
	{
		GameParameter game = GameParameter.instace;
		GameBarManager bar = GameBarManager.instance;
		Console.WriteLine("state " + EnvironManager.instace.en_EnvironState + (game.isPlaying ? ", playing" : "") + (game.pause ? ", paused" : ""));
		Console.WriteLine("lives " + game.iLifePoint + ", score " + game.iScores + ", coins " + game.iCoins + " (banked " + ProFile.str_PlayerData.iCoins + "), level " + game.iCurentLevel);
		Console.WriteLine("top bar: score " + bar.TopScoresLabel.text + ", coins " + bar.NumCoinsLabel.text + ", level " + bar.NumLevelLabel.text + ", life icons " + bar.uil_Life.Count(s => s.enabled));
		Console.WriteLine("panels: " + string.Join(", ", GameScene.Panels.Where(p => p.activeSelf).Select(p => p.name)));
		foreach (GameObject panel in GameScene.Panels.Where(p => p.activeSelf)) {
			var shown = new List<string>();
			Shown(panel.transform, shown);
			Console.WriteLine(panel.name + ": " + string.Join(", ", shown));
		}
		Console.WriteLine("camera at " + Engine.Find("MainCamera").transform.position + ", bat at " + Engine.Find("Bat").transform.position);
		foreach (BlockProcessor block in UnityEngine.Object.FindObjectsOfType<BlockProcessor>()) {
			Console.WriteLine("block " + block.name + " at " + block.transform.position + ", layers " + block.iNumLife);
		}
		foreach (Ball ball in UnityEngine.Object.FindObjectsOfType<Ball>()) {
			Console.WriteLine("ball at " + ball.transform.position);
		}
		foreach (Bonus bonus in UnityEngine.Object.FindObjectsOfType<Bonus>()) {
			Console.WriteLine("bonus " + bonus.en_BonusType + " at " + bonus.transform.position);
		}
		foreach (SpellUnit spell in UnityEngine.Object.FindObjectsOfType<SpellUnit>()) {
			Console.WriteLine("spell " + spell.en_SpellType + " at " + spell.transform.position);
		}
		foreach (PharaohGhost ghost in UnityEngine.Object.FindObjectsOfType<PharaohGhost>()) {
			Console.WriteLine("ghost " + ghost.en_PharaohState + " at " + ghost.transform.position);
		}
	}
}
