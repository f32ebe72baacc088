using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes on the engine stand-in and drives them with input frames.</summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Host.Log = log;
		Host.BuildScene = Scenes.Build;
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
		Social.Active = null;
		Health.shot = false;
		Gun.SliderValue = 0;
	}

	protected static void Load(int level)
	{
		Host.Load(level);
		Host.Frame();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	protected static void Key(KeyCode key)
	{
		Host.Press(key);
		Host.Frame();
	}

	protected static void Mouse(int button)
	{
		Host.MouseButton(button);
		Host.Frame();
	}

	/// <summary>A press at that point of the screen, as fractions of its width and height.</summary>
	protected static void Tap(float x, float y)
	{
		Host.Touch(x * Screen.width, y * Screen.height);
		Host.Frame();
	}

	protected static void Click(string text)
	{
		GuiItem button = Host.Drawn.Last(item => item.Kind == "Button" && item.Text == text);
		Tap((button.Rect.x + button.Rect.width / 2) / Screen.width, (button.Rect.y + button.Rect.height / 2) / Screen.height);
	}

	protected static T Get<T>(string name) where T : Component { return Host.Objects.First(g => g.name == name).GetComponent<T>(); }
	protected static bool Drawn(string text) { return Host.Drawn.Any(item => item.Text == text); }
	protected static GuiItem Item(string text) { return Host.Drawn.Single(item => item.Text == text); }
	protected static int Count(string name) { return Host.Objects.Count(g => g.name == name); }
	protected int Logged(string text) { return log.ToString().Split('\n').Count(line => line.Contains(text)); }
}

/// <summary>A level with the packs the menu seeds, and enemies whose shots take no health.</summary>
public abstract class LevelTest : GameTest
{
	protected GamePlayScript hud;

	protected void Start(int level = 1)
	{
		PlayerPrefs.SetInt("HealthPacks", 10);
		PlayerPrefs.SetInt("AmmoPacks", 100);
		Load(level);
		hud = Get<GamePlayScript>("GamePlayManager");
		foreach (GameObject g in Host.Objects)
			if (g.GetComponent<BulletFireScript>() != null)
				g.GetComponent<BulletFireScript>().playerDamage = 0;
	}
}
