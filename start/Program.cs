// The start: loads the main menu, then reads one command a line from standard input and runs the frame loop.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// One simulated frame lasts a thirtieth of a second, so "wait 1" steps about 30 frames.
	/// </summary>
	public const float Frame = 1f / 30f;

	public static void Main(string[] args)
	{
		Start(args.Contains("--desktop"));
		string line;
		// Stops at the end of input, or when Run returns false for "quit".
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	public static void Start(bool desktop)
	{
		SystemInfo.deviceType = desktop ? DeviceType.Desktop : DeviceType.Handheld;
		// The mouse starts at screen centre; the "mouse" command moves it relative to where it is.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Scenes.Register();
		// Loads the main menu scene and runs one frame so its objects start before the first
		// command.
		EngineLoop.LoadScene(1);
		EngineLoop.Step(Frame);
	}

	public static bool Run(string command)
	{
		string[] word = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return true;
		// Missing or unparsable numbers become 0, so "wait" alone steps no frame and "swipe" alone
		// ends where it began.
		float x = word.Length > 1 ? Number(word[1]) : 0f, y = word.Length > 2 ? Number(word[2]) : 0f;
		switch (word[0])
		{
			case "quit": return false;
			case "show": Console.Write(Show()); break;
			case "click": Click(string.Join(" ", word.Skip(1))); break;
			// Steps until t drops to 0 or below, so "wait 0.1" runs about 3 frames.
			case "wait": for (float t = x; t > 0f; t -= Frame) EngineLoop.Step(Frame); break;
			// A tap starts and ends at screen centre. A swipe ends offset by DX, DY. Each touch
			// phase gets its own frame.
			case "tap": Touch(TouchPhase.Began, 0f, 0f); Touch(TouchPhase.Ended, 0f, 0f); break;
			case "swipe": Touch(TouchPhase.Began, 0f, 0f); Touch(TouchPhase.Moved, x, y); Touch(TouchPhase.Ended, x, y); break;
			case "mouse": Input.mousePosition += new Vector3(x, y, 0f); EngineLoop.Step(Frame); break;
			case "lclick": Input.ReleaseMouseButton(0); EngineLoop.Step(Frame); break;
			case "rclick": Input.ReleaseMouseButton(1); EngineLoop.Step(Frame); break;
			default: Console.WriteLine("commands: show, click NAME, swipe DX DY, tap, mouse DX DY, lclick, rclick, wait SECONDS, quit"); break;
		}
		return true;
	}

	static float Number(string text)
	{
		float value;
		// Invariant culture, so "0.5" parses the same under any locale; bad text gives 0.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
	}

	static void Touch(TouchPhase phase, float dx, float dy)
	{
		UICamera.hoveredObject = null;
		// The position is screen centre plus the offset; for example, "swipe 100 0" on a screen
		// 960 wide ends at x 580.
		Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = new Vector2(Screen.width / 2 + dx, Screen.height / 2 + dy) } };
		EngineLoop.Step(Frame);
	}

	static void Click(string name)
	{
		// Exact name match; with duplicate names, the first object that FindObjectsOfType returns
		// wins.
		GameObject target = Active<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
		// A frame is stepped even when nothing was clicked.
		if (target == null || !UICamera.Click(target)) Console.WriteLine("nothing to click: " + name);
		EngineLoop.Step(Frame);
	}

	static T[] Active<T>() where T : Object
	{
		return (T[])Object.FindObjectsOfType(typeof(T));
	}

	static bool TakesClick(GameObject go)
	{
		// An object counts as clickable when any of its behaviours has a parameterless OnClick
		// method of any visibility, or is a UIEventListener.
		return go.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null || b is UIEventListener);
	}

	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		// Any scene other than 1 is reported as a level.
		s.AppendLine("scene " + Application.loadedLevel + (Application.loadedLevel == 1 ? " (main menu)" : " (level)") + ", ad banner " + (AdMobAndroid.bannerShowing ? "shown" : "none"));
		// Only level scenes build a Level_Manager, so the main menu prints no state line.
		if (Level_Manager.Instance)
			s.AppendLine("state " + Player_Manager.Instance.gameState + ", timer " + Level_Timer.Instance.Timer.ToString("0.0", CultureInfo.InvariantCulture) + ", score " + Level_Manager.Instance.Score + ", combo " + Player_ComboController.Instance.CurCombo);
		foreach (UILabel label in Active<UILabel>())
			if (label.enabled) s.AppendLine("label " + label.name + ": " + label.text);
		s.AppendLine("sprites: " + string.Join(", ", Active<UISprite>().Where(sprite => sprite.enabled).Select(sprite => sprite.name)));
		// A clickable object whose UIButton is disabled is listed with "(disabled)".
		s.AppendLine("clickable: " + string.Join(", ", Active<Transform>().Select(t => t.gameObject).Where(TakesClick).Select(g => g.GetComponent<UIButton>() != null && !g.GetComponent<UIButton>().isEnabled ? g.name + " (disabled)" : g.name)));
		// Only the first body collider is reported, as a pixel offset from screen centre.
		foreach (Enemy_Health enemy in Active<Enemy_Health>())
			s.AppendLine("enemy " + enemy.name + " " + enemy.Controller.State + ", health " + enemy.CurHealth + ", body at " + FromCrosshair(enemy.bodyCollider[0]) + ", head at " + FromCrosshair(enemy.headCollider));
		return s.ToString();
	}

	static string FromCrosshair(Collider part)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(part.bounds.center);
		// A point with z at or below 0 is behind the camera. Otherwise the offsets are signed, so
		// "(+12, -40) px" means right of and below centre.
		return p.z <= 0f ? "behind" : string.Format(CultureInfo.InvariantCulture, "({0:+0;-0;0}, {1:+0;-0;0}) px", p.x - Screen.width / 2, p.y - Screen.height / 2);
	}
}
