// Stand-in for the Unity engine, a plain host that lets the scripts run: it reaches no other
// machine and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

// The player loop, with all its state static as the engine's static calls need.
public static class Engine
{
	public static List<GameObject> scene;

	public static List<Coroutine> routines = new List<Coroutine>();

	public static int frame;

	public static bool running;

	// What the player clicks or types, handed in for one frame.
	public static string click;

	public static string typed;

	// The controls drawn in the last frame, as text.
	public static List<string> drawn = new List<string>();

	// Starts a run on these objects, clearing what an earlier run left.
	public static void Load(params GameObject[] objects)
	{
		scene = new List<GameObject>(objects);
		routines.Clear();
		running = true;
		Network.peerType = NetworkPeerType.Disconnected;
	}

	public static void Frame()
	{
		frame++;
		Send("Update");
		foreach (Coroutine routine in routines.ToArray())
		{
			if (routine.Due)
			{
				routine.Step();
			}
		}
		// As in the engine, OnGUI runs once for the input event and once more to repaint.
		Send("OnGUI");
		click = typed = null;
		drawn.Clear();
		Send("OnGUI");
	}

	// A message method that returns IEnumerator runs as a coroutine.
	public static void Send(string message)
	{
		foreach (MonoBehaviour behaviour in scene.ToArray().SelectMany(o => o.components).OfType<MonoBehaviour>())
		{
			if (behaviour.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(behaviour, null) is IEnumerator routine)
			{
				new Coroutine(routine);
			}
		}
	}
}

public class Coroutine
{
	public IEnumerator routine;

	public int wakeFrame;

	public bool done;

	// Runs to its first yield.
	public Coroutine(IEnumerator routine)
	{
		this.routine = routine;
		Engine.routines.Add(this);
		Step();
	}

	// Due once the wait it yielded has passed, or the coroutine it yielded has ended.
	public bool Due => !done && (routine.Current is Coroutine other ? other.done : Engine.frame >= wakeFrame);

	public void Step()
	{
		done = !routine.MoveNext();
		if (routine.Current is WaitForSeconds wait)
		{
			wakeFrame = Engine.frame + (int)Math.Round(wait.seconds / Time.deltaTime);
		}
	}
}

public class WaitForSeconds
{
	public float seconds;

	public WaitForSeconds(float seconds)
	{
		this.seconds = seconds;
	}
}

public class RPC : Attribute
{
}

public static class Time
{
	public static float deltaTime = 0.1f;
}

public static class Random
{
	public static System.Random source = new System.Random();

	// min is included and max left out, in either order.
	public static int Range(int min, int max)
	{
		return min < max ? source.Next(min, max) : min - source.Next(min - max);
	}
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}
}

public struct Quaternion
{
}

public struct Rect
{
	public Rect(float x, float y, float width, float height)
	{
	}
}

public class GameObject
{
	public string name;

	public string tag;

	public Transform transform = new Transform();

	public List<Component> components = new List<Component>();

	public GameObject(string name, string tag = "Untagged")
	{
		this.name = name;
		this.tag = tag;
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag)
	{
		return Engine.scene.Where(o => o.tag == tag).ToArray();
	}
}

public class Transform
{
	public Vector3 position;

	public Quaternion rotation;
}

public class Component
{
	public GameObject gameObject;

	public Transform transform => gameObject.transform;

	public Camera camera => Get<Camera>();

	public AudioSource audio => Get<AudioSource>();

	public GUIText guiText => Get<GUIText>();

	T Get<T>()
	{
		return gameObject.components.OfType<T>().FirstOrDefault();
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public Coroutine StartCoroutine(string methodName)
	{
		return new Coroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));
	}

	// A script's coroutines are iterators nested in its class.
	public void StopAllCoroutines()
	{
		Engine.routines.ForEach(r => r.done |= r.routine.GetType().DeclaringType == GetType());
	}
}

public class Camera : Behaviour
{
}

public class GUITexture : Behaviour
{
}

public class GUIText : Behaviour
{
	public string text;
}

public class AudioClip
{
	public string name;
}

public class AudioSource : Behaviour
{
	public float volume = 1;

	public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
	{
		Console.WriteLine("played " + clip.name + " at " + position);
	}
}

public class GUISkin
{
}

public static class GUI
{
	public static GUISkin skin;

	public static bool Button(Rect position, string text)
	{
		Engine.drawn.Add("[" + text + "]");
		return text == Engine.click;
	}

	public static string TextField(Rect position, string text, int maxLength)
	{
		text = Engine.typed ?? text;
		text = text.Substring(0, Math.Min(text.Length, maxLength));
		Engine.drawn.Add("<" + text + ">");
		return text;
	}
}

public static class GUILayout
{
	public static bool Button(string text)
	{
		return GUI.Button(default, text);
	}
}

public static class PlayerPrefs
{
	public static void SetInt(string key, int value)
	{
		Console.WriteLine("saved " + key + " = " + value);
	}
}

public static class Application
{
	public static void Quit()
	{
		Engine.running = false;
	}
}

public enum NetworkPeerType
{
	Disconnected,
	Server,
	Client
}

public static class Network
{
	public static NetworkPeerType peerType;

	public static void InitializeServer(int connections, int listenPort, bool useNat)
	{
		peerType = NetworkPeerType.Server;
		Console.WriteLine("server started on port " + listenPort + " for " + connections + " connections");
		Engine.Send("OnServerInitialized");
	}

	public static void Connect(string IP, int remotePort)
	{
		peerType = NetworkPeerType.Client;
		Console.WriteLine("connected to " + IP + ":" + remotePort);
	}

	public static void Disconnect()
	{
		peerType = NetworkPeerType.Disconnected;
		Console.WriteLine("disconnected");
		Engine.Send("OnDisconnectedFromServer");
	}

	// Places a copy of the prefab in the scene.
	public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, int group)
	{
		GameObject copy = new GameObject(prefab.name, prefab.tag);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.scene.Add(copy);
		Console.WriteLine("placed " + copy.name + " at " + position);
		return copy;
	}
}
