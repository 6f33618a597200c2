using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// The player in a load context of its own, so that each test starts from the game's fresh static
/// state and its own saves file, and is fed typed commands as the player reads them.
/// </summary>
public class Game
{
	readonly Assembly game;
	readonly StringWriter output = new StringWriter();
	int read;
	public readonly string saves;

	public Game(string saves = null, bool billingPays = false)
	{
		this.saves = saves ?? Path.GetTempFileName();
		game = new AssemblyLoadContext(null, true).LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "player.dll"));
		if (billingPays)
			Type("Prime31.Billing").GetField("pays", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Call("Player", "Start", output, this.saves);
	}

	public Type Type(string name)
	{
		return game.GetType(name, true);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		foreach (string command in commands)
			Call("Player", "Command", command);
		string text = output.ToString().Substring(read);
		read = output.ToString().Length;
		return text;
	}

	/// <summary>The line of `show` for the first active object of that name, or null.</summary>
	public string Shown(string name)
	{
		return Do("show").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
	}

	public object Call(string type, string method, params object[] args)
	{
		return Type(type).GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
	}

	public object Get(string type, string member)
	{
		Type t = Type(type);
		return t.GetField(member) != null ? t.GetField(member).GetValue(null) : t.GetProperty(member).GetValue(null);
	}

	public void Set(string type, string field, object value)
	{
		FieldInfo f = Type(type).GetField(field);
		f.SetValue(null, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value.ToString()) : value);
	}

	/// <summary>A component of an active object of the scene.</summary>
	public object Component(string objectName, string type)
	{
		object go = Call("UnityEngine.GameObject", "Find", objectName);
		return go.GetType().GetMethod("GetComponent").MakeGenericMethod(Type(type)).Invoke(go, null);
	}

	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	/// <summary>Ends the game as the end of input does: the saves are written.</summary>
	public void End()
	{
		Call("UnityEngine.PlayerPrefs", "Save");
	}

	/// <summary>A started game in the menu.</summary>
	public static Game InMenu(string saves = null, bool billingPays = false)
	{
		Game g = new Game(saves, billingPays);
		g.Do("wait 2.6");
		return g;
	}

	/// <summary>A started game in a round of level 1.</summary>
	public static Game InRound(bool billingPays = false)
	{
		Game g = InMenu(null, billingPays);
		g.Do("playPressed", "level1Pressed", "wait 0.1");
		return g;
	}

	public float Number(string shownLine)
	{
		return float.Parse(shownLine.Split('"')[1], System.Globalization.CultureInfo.InvariantCulture);
	}
}
