// The player: does what the Unity player does for the game (boot, frames, touches, keys), one text command at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class PlayerHost
{
	/// <summary>
	/// The scene builder is registered before anything is built. The persistent singletons are then
	/// built before the Intro scene, so Intro's objects are created after them. One frame is run at
	/// the end, so the first command sees a scene that has already been through a frame.
	/// </summary>
	public static void Boot()
	{
		EngineHost.SceneBuilder = SceneTable.Build;
		SceneTable.BuildPersistent();
		EngineHost.LoadScene("Intro");
		EngineHost.RunFrame();
	}

	// Runs one command; what it and the game printed meanwhile is returned (not written).
	public static string Run(string line)
	{
		// Game and engine output is captured in w for the length of this one command. The finally
		// block puts the previous writer back even when the command throws.
		TextWriter engineOut = EngineHost.Out;
		StringWriter w = new StringWriter();
		EngineHost.Out = w;
		// Any exception becomes one line of output, so a bad command is reported and the next line
		// can still be read.
		try { Command(line.Trim(), w); }
		catch (Exception e) { w.WriteLine(Line(e)); }
		finally { EngineHost.Out = engineOut; }
		// TrimEnd drops the trailing newline, so a command that printed nothing returns an empty
		// string.
		return w.ToString().TrimEnd();
	}

	/// <summary>
	/// Exceptions from methods invoked through reflection arrive wrapped in
	/// TargetInvocationException. This unwraps them so the reported type and message are the ones
	/// actually thrown.
	/// </summary>
	internal static string Line(Exception e)
	{
		while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		return e.GetType().Name + ": " + e.Message;
	}

	static void Command(string line, TextWriter w)
	{
		// The split stops at three parts, so the third keeps its spaces. For example, "click Bt
		// OnSet 5" gives ["click", "Bt", "OnSet 5"].
		string[] a = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		string arg = a.Length > 1 ? a[1] : "";
		GameObject go;
		switch (a[0])
		{
			case "click":
				// GameObject.Find only finds active objects, so click, tap, drag and type reach
				// only what is currently shown.
				if ((go = Active(arg, w)) == null) return;
				// The rest of the line is split into a message name and one optional argument. A
				// whole-number argument is sent as an int, otherwise as a string: "OnSet 5" sends
				// ("OnSet", 5), and "OnSet Bob Lee" sends ("OnSet", "Bob Lee").
				string[] m = (a.Length > 2 ? a[2] : "").Split(' ', 2);
				int n;
				if (m.Length < 2) go.SendMessage(m[0]);
				else if (int.TryParse(m[1], out n)) go.SendMessage(m[0], n);
				else go.SendMessage(m[0], m[1]);
				EngineHost.RunFrame();
				break;
			case "tap":
				if ((go = Active(arg, w)) == null) return;
				EngineHost.Tap(go);
				EngineHost.RunFrame();
				break;
			case "drag":
				if ((go = Active(arg, w)) == null) return;
				string toName = a.Length > 2 ? a[2] : "";
				GameObject to = EngineHost.FindOther(toName, go);
				if (to == null) { w.WriteLine("no object " + toName); return; }
				// A drag is a tap on the source, then a pointer move to the target, then
				// OnMouseDrag and OnMouseUp on the source. The pointer is moved first so the drag
				// and release handlers read the target's position.
				EngineHost.Tap(go);
				EngineHost.pointer = to.transform.position;
				EngineHost.Tap(go, "OnMouseDrag");
				EngineHost.Tap(go, "OnMouseUp");
				EngineHost.RunFrame();
				break;
			case "key":
				// Escape is the only key the player accepts.
				if (arg != "escape") { w.WriteLine("no key " + arg); return; }
				EngineHost.PressKey(KeyCode.Escape);
				EngineHost.RunFrame();
				break;
			case "type":
				if ((go = Active(arg, w)) == null) return;
				go.GetComponent<UIInput>().value = a.Length > 2 ? a[2] : "";
				EngineHost.RunFrame();
				break;
			case "wait":
				// The invariant culture makes "0.5" parse the same on any machine locale. Text
				// that is not a number throws, and Run reports it as one line.
				EngineHost.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				// Unlike the other commands, show uses FindAny, so it can also print inactive
				// objects and their subtrees.
				if ((go = EngineHost.FindAny(arg)) == null) w.WriteLine("no object " + arg);
				else Show(go, "", w);
				break;
			case "prefs":
				w.WriteLine(Pref(arg));
				break;
			case "scene":
				w.WriteLine(EngineHost.ActiveScene);
				break;
			case "quit":
				// Prefs are saved before the quit flag is set. The main loop stops reading once
				// the flag is true.
				PlayerPrefs.Save();
				EngineHost.QuitRequested = true;
				break;
			default:
				w.WriteLine("unknown command " + a[0]);
				break;
		}
	}

	static GameObject Active(string name, TextWriter w)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) w.WriteLine("no object " + name);
		return go;
	}

	// One line per object: name, active state, then its UI components' text, sprite and value; children indented.
	static void Show(GameObject go, string indent, TextWriter w)
	{
		string s = indent + go.name + (go.activeSelf ? " active" : " inactive");
		UILabel l = go.GetComponent<UILabel>();
		if (l != null) s += " text=\"" + l.text + "\"";
		UISprite sp = go.GetComponent<UISprite>();
		if (sp != null) s += " sprite=" + sp.spriteName;
		UIProgressBar pb = go.GetComponent<UIProgressBar>();
		if (pb != null) s += " value=" + pb.value;
		tk2dUIProgressBar tb = go.GetComponent<tk2dUIProgressBar>();
		if (tb != null) s += " value=" + tb.Value;
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) s += " input=\"" + input.value + "\"";
		tk2dSprite ts = go.GetComponent<tk2dSprite>();
		if (ts != null) s += " tk2dSprite=" + ts.spriteName;
		tk2dTextMesh tm = go.GetComponent<tk2dTextMesh>();
		if (tm != null) s += " tk2dText=\"" + tm.text + "\"";
		w.WriteLine(s);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ", w);
	}

	static string Pref(string key)
	{
		// PlayerPrefs gives no stored type, so the kinds are tried in turn. A null string default
		// means the key is not a string; int.MinValue marks "not an int", and the float is read
		// last.
		if (!PlayerPrefs.HasKey(key)) return "no key " + key;
		string s = PlayerPrefs.GetString(key, null);
		if (s != null) return s;
		int i = PlayerPrefs.GetInt(key, int.MinValue);
		return i != int.MinValue ? i.ToString() : PlayerPrefs.GetFloat(key).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
