using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

// The typed commands of the host: each does what a player's touch, click or key would, then the
// frames run on.
public class Commands
{
	TextWriter output;
	Vector2 heldTouch;

	public Commands(TextWriter output)
	{
		this.output = output;
	}

	// Runs one command line; false when the host should stop.
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		try
		{
			return Execute(words, line.Trim());
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + e.Message);
			return true;
		}
	}

	bool Execute(string[] words, string line)
	{
		switch (words[0])
		{
		case "quit":
			return false;
		case "frames":
			EngineHost.Frames(int.Parse(words[1]));
			break;
		case "wait":
			EngineHost.Frames((int)Math.Ceiling(Number(words[1]) * 30f));
			break;
		case "click":
			// A tap: press, release and click, as NGUI sends them.
			UICamera.Click(Object(words[1]));
			EngineHost.Frame();
			break;
		case "call":
			Call(Object(words[1]), words[2], words.Length > 3 ? Rest(line, 3) : null);
			EngineHost.Frame();
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			EngineHost.Frame();
			break;
		case "touch":
			heldTouch = new Vector2(Number(words[1]), Number(words[2]));
			Input.SetTouch(heldTouch, TouchPhase.Began);
			EngineHost.Frame();
			Input.SetTouch(heldTouch, TouchPhase.Ended);
			EngineHost.Frame();
			Input.ClearTouches();
			break;
		case "hold":
			if (words.Length == 2)
			{
				// A finger kept on an NGUI object, like a quick-bar slot.
				UICamera.Press(Object(words[1]), Vector2.zero);
				EngineHost.Frame();
				break;
			}
			// A second hold while the touch is down drags the finger to the new place (on an
			// NGUI object held with hold PATH, it drags that object).
			bool drag = Input.touchCount > 0;
			heldTouch = new Vector2(Number(words[1]), Number(words[2]));
			if (UICamera.Drag(heldTouch))
			{
				EngineHost.Frame();
				break;
			}
			Input.SetTouch(heldTouch, drag ? TouchPhase.Moved : TouchPhase.Began);
			EngineHost.Frame();
			Input.SetTouch(heldTouch, TouchPhase.Stationary);
			break;
		case "release":
			UICamera.Release();
			Input.SetTouch(heldTouch, TouchPhase.Ended);
			EngineHost.Frame();
			Input.ClearTouches();
			break;
		case "stick":
			Stick(new Vector2(Number(words[1]), Number(words[2])));
			EngineHost.Frame();
			break;
		case "type":
			Type(Object(words[1]), Rest(line, 2));
			EngineHost.Frame();
			break;
		case "gui":
			GUI.PressButton(Rest(line, 1));
			EngineHost.Frame();
			if (GUI.IsPressPending())
			{
				output.WriteLine("error: no button " + Rest(line, 1));
			}
			break;
		case "show":
			Show(words.Length > 1 ? words[1] : null);
			break;
		case "get":
			output.WriteLine(Get(Object(words[1]), words[2]));
			break;
		default:
			output.WriteLine("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The text of the line after its first n words.
	static string Rest(string line, int n)
	{
		string rest = line;
		for (int i = 0; i < n; i++)
		{
			int space = rest.IndexOf(' ');
			if (space < 0)
			{
				return "";
			}
			rest = rest.Substring(space + 1).TrimStart();
		}
		return rest;
	}

	// A path of object names from a scene root; NAME#N names the N-th of same-named siblings.
	static GameObject Object(string path)
	{
		GameObject go = path.Contains("#") ? FindIndexed(path.Split('/')) : EngineHost.Find(path);
		if (go == null)
		{
			throw new ArgumentException("no object at " + path);
		}
		return go;
	}

	static GameObject FindIndexed(string[] names)
	{
		List<Transform> candidates = new List<Transform>();
		foreach (GameObject root in EngineHost.RootObjects)
		{
			candidates.Add(root.transform);
		}
		Transform found = null;
		foreach (string segment in names)
		{
			string[] parts = segment.Split('#');
			int wanted = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			found = null;
			foreach (Transform t in candidates)
			{
				if (t != null && t.name == parts[0] && --wanted == 0)
				{
					found = t;
					break;
				}
			}
			if (found == null)
			{
				return null;
			}
			candidates = new List<Transform>();
			foreach (Transform child in found)
			{
				candidates.Add(child);
			}
		}
		return found.gameObject;
	}

	// Calls METHOD on every component of the object that has it, converting the argument to the
	// parameter's type, as a scene button's handler would be called.
	void Call(GameObject go, string method, string argument)
	{
		bool found = false;
		foreach (Component component in go.GetComponents<Component>())
		{
			for (System.Type type = component.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo info = FindMethod(type, method, argument != null ? 1 : 0);
				if (info == null)
				{
					continue;
				}
				object[] args = null;
				if (argument != null)
				{
					System.Type parameter = info.GetParameters()[0].ParameterType;
					args = new object[] { Convert(argument, parameter) };
				}
				info.Invoke(component, args);
				found = true;
				break;
			}
		}
		if (!found)
		{
			output.WriteLine("no method " + method + " on " + go.name);
		}
	}

	static MethodInfo FindMethod(System.Type type, string name, int parameters)
	{
		foreach (MethodInfo info in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (info.Name == name && info.GetParameters().Length == parameters)
			{
				return info;
			}
		}
		return null;
	}

	static object Convert(string text, System.Type type)
	{
		if (type.IsEnum)
		{
			return Enum.Parse(type, text, true);
		}
		if (type == typeof(GameObject))
		{
			return Object(text);
		}
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// Moves the on-screen joystick as a drag from its centre would.
	static void Stick(Vector2 position)
	{
		JoyStick stick = UnityEngine.Object.FindObjectOfType(typeof(JoyStick)) as JoyStick;
		if (stick == null)
		{
			throw new ArgumentException("no joystick in this scene");
		}
		stick.position = position;
		stick.isInActiveState = position != Vector2.zero;
	}

	static void Type(GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		if (input == null)
		{
			throw new ArgumentException(go.name + " has no UIInput");
		}
		if (!input.isEnabled || !UICamera.CanReceive(go))
		{
			throw new ArgumentException(go.name + " takes no input now");
		}
		input.value = text;
		input.Submit();
	}

	// Prints the active objects under the path (or every scene root) with the text of labels and the
	// names of sprites: the screen as text.
	void Show(string path)
	{
		StringBuilder text = new StringBuilder();
		if (path == null)
		{
			foreach (GameObject root in EngineHost.RootObjects)
			{
				Show(root.transform, 0, text);
			}
		}
		else
		{
			Show(Object(path).transform, 0, text);
		}
		output.Write(text.ToString());
	}

	static void Show(Transform transform, int depth, StringBuilder text)
	{
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		text.Append(' ', depth * 2).Append(transform.name);
		UIWidget widget = transform.GetComponent<UIWidget>();
		if (widget != null && (!widget.enabled || widget.alpha == 0f))
		{
			text.Append(" (off)");
		}
		UILabel label = transform.GetComponent<UILabel>();
		if (label != null)
		{
			text.Append(" \"").Append(label.text).Append('"');
		}
		UISprite sprite = transform.GetComponent<UISprite>();
		if (sprite != null)
		{
			text.Append(" [").Append(sprite.spriteName).Append(']');
		}
		text.AppendLine();
		foreach (Transform child in transform)
		{
			Show(child, depth + 1, text);
		}
	}

	// Reads Component.member.member... of the object at PATH.
	static string Get(GameObject go, string members)
	{
		string[] names = members.Split('.');
		object value = null;
		foreach (Component component in go.GetComponents<Component>())
		{
			if (component.GetType().Name == names[0])
			{
				value = component;
				break;
			}
		}
		if (value == null)
		{
			throw new ArgumentException(go.name + " has no " + names[0]);
		}
		for (int i = 1; i < names.Length && value != null; i++)
		{
			value = Member(value, names[i]);
		}
		return value == null ? "null" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static object Member(object target, string name)
	{
		for (System.Type type = target.GetType(); type != null; type = type.BaseType)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			FieldInfo field = type.GetField(name, flags);
			if (field != null)
			{
				return field.GetValue(target);
			}
			PropertyInfo property = type.GetProperty(name, flags);
			if (property != null)
			{
				return property.GetValue(target, null);
			}
		}
		throw new ArgumentException("no member " + name + " on " + target.GetType().Name);
	}
}
