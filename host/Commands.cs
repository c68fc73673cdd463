// The typed commands: one line each, standing for the touches and keys a player gives the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace GameHost
{
	/// <summary>
	/// Turns one text line into a verb and its arguments and finds scene objects and component
	/// types by name through reflection. It then drives the game through Host, stepping a frame
	/// after each player-like action; bad input is caught in Run and logged so the script goes on.
	/// </summary>
	static class Commands
	{
		/// <summary>
		/// The help verb prints this text as it stands; every verb listed here has its own case in
		/// Run's switch.
		/// </summary>
		public const string Help =
@"click <object>/<Component>.<Method> [arg]   press a button: call that public method (arg: number, text or object name)
type <object> <text>                        type text into an input field
key <KeyCode>                               press a key for one frame (Escape, Space...)
tap                                         touch the screen for one frame
hold <axis> <value>                         hold an input axis (Horizontal, Vertical) until held at another value
wait <seconds>                              run frames of 1/60 s
collide <a> <b> [speed]                     a collision between two objects
trigger <a> <b>   leave <a> <b>             a trigger enter, a trigger exit
show [object]                               the hierarchy with texts, slider values and what is off
prefs                                       the saved PlayerPrefs
help, quit";

		/// <summary>
		/// Group 1 is the object path, group 2 the component type, group 3 the method and group 4
		/// the optional argument. The lazy path stops at the first slash followed by
		/// Component.Method, so "Canvas/Pause/PauseScreen.Resume" gives the path "Canvas/Pause".
		/// </summary>
		static readonly Regex clickPattern = new Regex(@"^(.+?)/(\w+)\.(\w+)(?:\s+(.*))?$");
		/// <summary>
		/// Caches component-type names so that ComponentType scans the loaded assemblies only once
		/// per name; names that are not found are not cached.
		/// </summary>
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		/// <summary>
		/// The parameterless generic GameObject.GetComponent&lt;T&gt;(), which Get closes over a
		/// type known only at run time.
		/// </summary>
		static readonly MethodInfo getComponent = typeof(GameObject).GetMethods().First(m => m.Name == "GetComponent" && m.IsGenericMethod && m.GetParameters().Length == 0);

		/// <summary>Runs one command line; false once it was "quit".</summary>
		public static bool Run(string line)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped but still count as success, so a
			// script file can carry comments.
			if (line.Length == 0 || line.StartsWith("#")) return true;
			int space = line.IndexOf(' ');
			// The verb ends at the first space: "wait 0.5" gives the verb "wait" and rest "0.5".
			// Click, key, wait and show read rest whole, and the other verbs read the split args.
			string verb = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			List<string> args = Split(rest);
			try {
				switch (verb) {
				case "click": Click(rest); break;
				case "type": TypeText(args); break;
				case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Frame(); break;
				case "tap": Host.Tap(); Frame(); break;
				// A missing argument makes args[n] throw ArgumentOutOfRangeException, which is an
				// ArgumentException, so the second catch reports it. Hold steps no frame.
				case "hold": Host.HoldAxis(args[0], Number(args[1])); break;
				// Seconds times 60, rounded up; the 1e-4 keeps float error from adding a frame.
				// Number("0.1") is about 0.1000000015, and 6.000000089 - 0.0001 rounds up to 6
				// frames. Zero or a negative value runs no frames.
				case "wait": for (int n = (int)Math.Ceiling(Number(rest) * 60 - 1e-4); n > 0; n--) Frame(); break;
				// Without a third argument the collision speed is 10.
				case "collide": Host.Collide(Find(args[0], true), Find(args[1], true), args.Count > 2 ? Number(args[2]) : 10f); Frame(); break;
				case "trigger": Host.Trigger(Find(args[0], true), Find(args[1], true)); Frame(); break;
				case "leave": Host.Leave(Find(args[0], true), Find(args[1], true)); Frame(); break;
				case "show": Show(rest); break;
				case "prefs": Prefs(); break;
				case "help": Host.Log(Help); break;
				// Quit returns before any frame is stepped, and the caller stops on false.
				case "quit": return false;
				default: throw new HostError("unknown command \"" + verb + "\" (try help)");
				}
			} catch (HostError e) {
				// Only HostError and the three parse exceptions below are caught; any other
				// exception goes on to the caller of Run.
				Host.Log("error: " + e.Message);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException) {
				Host.Log("error: bad argument in \"" + line + "\": " + e.Message);
			}
			return true;
		}

		/// <summary>A mistake in a command line: reported in one line, and the host goes on.</summary>
		class HostError : Exception { public HostError(string message) : base(message) { } }

		/// <summary>Words, with "double quotes" around names that hold spaces.</summary>
		static List<string> Split(string s)
		{
			var words = new List<string>();
			// A quoted word yields its inner text, possibly empty, without the quotes. `"Name
			// Field" Bob` gives ["Name Field", "Bob"], and an unclosed `"abc` stays a plain word
			// with the quote in it.
			foreach (Match m in Regex.Matches(s, "\"([^\"]*)\"|(\\S+)")) words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			return words;
		}

		static float Number(string s)
		{
			// The invariant culture makes "0.5" parse the same under any system locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		static void Click(string rest)
		{
			Match m = clickPattern.Match(rest);
			if (!m.Success) throw new HostError("usage: click <object>/<Component>.<Method> [arg]");
			string path = m.Groups[1].Value.Trim('"'), arg = m.Groups[4].Success ? m.Groups[4].Value.Trim().Trim('"') : null;
			Type type = ComponentType(m.Groups[2].Value);
			List<GameObject> found = Matches(path);
			if (found.Count == 0) throw new HostError("no object \"" + path + "\"");
			// Takes the first active match that has the component; FirstOrDefault(c => c) relies
			// on Unity's bool conversion to skip objects without it.
			Component target = found.Where(go => go.activeInHierarchy).Select(go => Get(go, type)).FirstOrDefault(c => c);
			// Tells an object that has the component but is inactive apart from one that lacks it
			// entirely.
			if (!target) throw new HostError(found.Any(go => Get(go, type)) ? "\"" + path + "\" is not active" : "\"" + path + "\" has no " + type.Name);
			int count = arg == null ? 0 : 1;
			// The method is chosen by name and parameter count only, so between overloads of equal
			// count the first one GetMethods returns wins.
			MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == m.Groups[3].Value && x.GetParameters().Length == count);
			if (method == null) throw new HostError(type.Name + " has no public " + m.Groups[3].Value + " taking " + count + " argument(s)");
			// Converts the argument to the type of the method's single parameter.
			object[] values = count == 0 ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
			try {
				method.Invoke(target, values);
			} catch (TargetInvocationException e) {
				Host.Report(e);
			}
			Frame();
		}

		/// <summary>One frame, after any leaderboard reply under way has come in: the network answers within a frame,
		/// so runs repeat exactly.</summary>
		public static void Frame()
		{
			// Polls every millisecond, for at most 5 s, until no web request is in flight, then
			// steps regardless of whether requests are still pending.
			var clock = Stopwatch.StartNew();
			while (UnityWebRequest.InFlight > 0 && clock.ElapsedMilliseconds < 5000) Thread.Sleep(1);
			Host.Step();
		}

		static object Convert(string arg, Type t)
		{
			if (t == typeof(string)) return arg;
			// Object arguments may name inactive objects, because Find is called with active
			// false.
			if (t == typeof(GameObject)) return Find(arg, false);
			if (t == typeof(Transform)) return Find(arg, false).transform;
			if (typeof(Component).IsAssignableFrom(t)) {
				Component c = Get(Find(arg, false), t);
				if (!c) throw new HostError("\"" + arg + "\" has no " + t.Name);
				return c;
			}
			if (t.IsEnum) return Enum.Parse(t, arg, true);
			// Only "1" or "true" in any letter case gives true; any other text gives false without
			// an error.
			if (t == typeof(bool)) return arg == "1" || arg.Equals("true", StringComparison.OrdinalIgnoreCase);
			// Numbers and other convertible types are parsed with the invariant culture; text that
			// does not parse throws FormatException, which Run reports.
			return System.Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
		}

		static void TypeText(List<string> args)
		{
			if (args.Count < 1) throw new HostError("usage: type <object> <text>");
			InputField field = Get(Find(args[0], true), typeof(InputField)) as InputField;
			if (!field) throw new HostError("\"" + args[0] + "\" is no input field");
			// Words after the name are joined by single spaces, so runs of spaces collapse unless
			// quoted, and "type Field" alone empties the field.
			field.text = string.Join(" ", args.Skip(1));
		}

		static Type ComponentType(string name)
		{
			if (!types.TryGetValue(name, out Type t)) {
				// Assemblies whose types fail to load are skipped; the first Component subclass
				// with that simple name is used.
				t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
					.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t == null) throw new HostError("no component type \"" + name + "\"");
				types[name] = t;
			}
			return t;
		}

		static Component Get(GameObject go, Type t)
		{
			return (Component)getComponent.MakeGenericMethod(t).Invoke(go, null);
		}

		static string PathOf(GameObject go)
		{
			var path = new StringBuilder(go.name);
			// Prepends each ancestor's name, building "Root/Child/Name".
			for (Transform t = go.transform.parent; t; t = t.parent) path.Insert(0, t.name + "/");
			return path.ToString();
		}

		/// <summary>The objects whose name is path, or whose path from their root ends with it.</summary>
		static List<GameObject> Matches(string path)
		{
			// "Frame" matches every object named Frame, and "Pause/Frame" matches
			// "Canvas/Pause/Frame" by its suffix; results keep the order of Host.Objects.
			return Host.Objects.Where(go => go.name == path || PathOf(go).EndsWith("/" + path) || PathOf(go) == path).ToList();
		}

		/// <summary>One object by name or path; an active one first. Only active ones if active is set.</summary>
		static GameObject Find(string path, bool active)
		{
			List<GameObject> found = Matches(path);
			// Prefers an active match; an inactive one is returned only when active is false.
			GameObject go = found.FirstOrDefault(x => x.activeInHierarchy) ?? (active ? null : found.FirstOrDefault());
			if (!go) throw new HostError(found.Count > 0 ? "\"" + path + "\" is not active" : "no object \"" + path + "\"");
			return go;
		}

		static void Show(string path)
		{
			// Indexes children by parent transform once, so Render need not scan every object at
			// each level; objects without a parent are the roots.
			var children = new Dictionary<Transform, List<GameObject>>();
			var roots = new List<GameObject>();
			foreach (GameObject go in Host.Objects) {
				Transform p = go.transform.parent;
				if (!p) { roots.Add(go); continue; }
				if (!children.TryGetValue(p, out List<GameObject> list)) children[p] = list = new List<GameObject>();
				list.Add(go);
			}
			// With no argument all roots are shown; a named object may be inactive.
			IEnumerable<GameObject> shown = path.Length == 0 ? roots : new[] { Find(path.Trim('"'), false) };
			Host.Log(string.Join("\n", shown.SelectMany(go => Render(go, children))));
		}

		/// <summary>An object and, unless it is off, its children indented below it; children that fit go on its line
		/// in braces.</summary>
		static List<string> Render(GameObject go, Dictionary<Transform, List<GameObject>> children)
		{
			// activeSelf marks the object that was itself turned off; its children are not listed.
			if (!go.activeSelf) return new List<string> { go.name + " (off)" };
			string head = Describe(go);
			List<List<string>> kids = children.TryGetValue(go.transform, out List<GameObject> list)
				? list.Select(c => Render(c, children)).ToList() : new List<List<string>>();
			// Children fold onto their parent's line only when each renders as one line and the
			// result stays within 110 characters, as in "Stars { Star1, Star2, Star3 }".
			if (kids.All(k => k.Count == 1)) {
				string line = kids.Count == 0 ? head : head + " { " + string.Join(", ", kids.Select(k => k[0])) + " }";
				if (line.Length <= 110) return new List<string> { line };
			}
			var lines = new List<string> { head };
			foreach (List<string> k in kids) lines.AddRange(k.Select(l => "  " + l));
			return lines;
		}

		/// <summary>Name, the game's scripts on it, and what a player would see or hear of it.</summary>
		static string Describe(GameObject go)
		{
			var sb = new StringBuilder(go.name);
			// Lists only scripts on this very object whose type comes from the same assembly as
			// Game.
			var scripts = go.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == go && c.GetType().Assembly == typeof(Game).Assembly);
			if (scripts.Any()) sb.Append(" [").Append(string.Join(", ", scripts.Select(c => c.GetType().Name))).Append(']');
			Text text = go.GetComponent<Text>();
			if (text) sb.Append(" \"").Append(text.text).Append('"');
			InputField input = go.GetComponent<InputField>();
			if (input) sb.Append(" input \"").Append(input.text).Append('"');
			Slider slider = go.GetComponent<Slider>();
			if (slider) sb.Append(" value ").Append(slider.value.ToString("0.###", CultureInfo.InvariantCulture));
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio) sb.Append(audio.isPlaying ? " playing" : "").Append(audio.mute ? " muted" : "");
			// Positions are omitted under a root named "Canvas" and at the origin.
			if (go.transform.root.name != "Canvas" && go.transform.position != Vector3.zero) sb.Append(" at ").Append(go.transform.position);
			return sb.ToString();
		}

		static void Prefs()
		{
			// Keys are sorted ordinally so the output is stable; strings are quoted, and other
			// values are formatted with the invariant culture.
			foreach (KeyValuePair<string, object> p in Host.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
				Host.Log(p.Key + " = " + (p.Value is string ? "\"" + p.Value + "\"" : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
