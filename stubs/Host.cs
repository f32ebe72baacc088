// The host's side of the Unity engine stand-in (not engine API): the scene, the frame loop, the input
// for the next frame and what OnGUI drew, for the example and the tests.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public record GuiItem(string Kind, Rect Rect, string Text);

	public static class Host
	{
		/// <summary>Builds scene N from new GameObjects.</summary>
		public static Action<int> BuildScene;
		public static TextWriter Log = Console.Error;
		/// <summary>What OnGUI drew on the last frame.</summary>
		public static List<GuiItem> Drawn = new List<GuiItem>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static int pendingLevel = -1;
		internal static Vector2? touch;
		static bool pressTaken;
		static readonly List<(MonoBehaviour target, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IEnumerable<GameObject> Objects { get { return scene; } }
		public static IEnumerable<string> Prefs { get { return PlayerPrefs.Lines(); } }

		/// <summary>Keeps a GameObject out of the scene: it gets no callbacks and is only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (Transform child in prefab.transform)
				Prefab(child.gameObject);
			scene.Remove(prefab);
			return prefab;
		}

		public static void Press(KeyCode key) { Input.keys.Add(key); }
		public static void MouseButton(int button) { Input.buttons.Add(button); }
		public static void MouseMove(float dx, float dy) { Input.mouseX = dx; Input.mouseY = dy; }
		/// <summary>A press on the GUI at that screen point (y down, as the GUI's rects).</summary>
		public static void Touch(float x, float y) { touch = new Vector2(x, y); }

		public static void Load(int level)
		{
			pendingLevel = -1;
			foreach (GameObject g in scene.ToArray())
				Kill(g);
			invokes.Clear();
			doomed.Clear();
			Physics.Clear();
			Application.loadedLevel = level;
			BuildScene(level);
		}

		/// <summary>Start once, Update, due Invokes, the physics step, OnGUI, then what Destroy has timed out.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Behaviours().Where(m => !m.started))
			{
				m.started = true;
				Send(m, "Start");
			}
			foreach (MonoBehaviour m in Behaviours().Where(m => m.started))
				Send(m, "Update");
			foreach (var call in invokes.ToArray())
				if (call.target.destroyed || call.due <= Time.time)
				{
					if (!invokes.Remove(call) || call.target.destroyed)
						continue;
					if (call.rate >= 0)
						invokes.Add((call.target, call.method, call.due + call.rate, call.rate));
					Send(call.target, call.method);
				}
			// Physics steps after Update here, whereas Unity runs its fixed physics steps before
			// Update within a frame.
			Physics.Step();
			Drawn = new List<GuiItem>();
			pressTaken = false;
			// OnGUI is sent once per frame here, so Drawn holds a single pass. Unity calls OnGUI
			// several times a frame, once per GUI event such as layout and repaint.
			foreach (MonoBehaviour m in Behaviours().Where(m => m.started))
				Send(m, "OnGUI");
			foreach (var item in doomed.ToArray())
				if (item.due <= Time.time)
				{
					doomed.Remove(item);
					Kill(item.obj);
				}
			Input.keys.Clear();
			Input.buttons.Clear();
			Input.mouseX = Input.mouseY = 0;
			touch = null;
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		internal static IEnumerable<GameObject> Live() { return scene.Where(g => g.activeInHierarchy); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(m => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy);
		}

		internal static void Invoke(MonoBehaviour target, string method, float time, float rate) { invokes.Add((target, method, Time.time + time, rate)); }
		internal static void CancelInvoke(MonoBehaviour target, string method) { invokes.RemoveAll(call => call.target == target && call.method == method); }

		internal static void Destroy(Object obj, float t) { doomed.Add((obj, Time.time + t)); }

		static void Kill(Object obj)
		{
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform)
					Kill(child.gameObject);
				g.transform.parent = null;
				g.components.ForEach(c => c.destroyed = true);
				scene.Remove(g);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
			if (obj is not null)
				obj.destroyed = true;
		}

		/// <summary>Calls the method by name, as the engine sends its messages; an exception is logged and the frame goes on.</summary>
		internal static void Send(MonoBehaviour target, string method, params object[] args)
		{
			if (!methods.TryGetValue((target.GetType(), method), out MethodInfo info))
				methods[(target.GetType(), method)] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				info?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// Only the first stack line is logged here, whereas Unity logs the whole trace.
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " " + e.InnerException.StackTrace?.Split('\n')[0].Trim());
			}
		}

		internal static void SendAll(GameObject g, string method, params object[] args)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
				Send(m, method, args);
		}

		internal static bool Draw(string kind, Rect rect, string text, bool takesPress)
		{
			Drawn.Add(new GuiItem(kind, rect, text));
			if (!takesPress || pressTaken || touch == null || !rect.Contains(touch.Value))
				return false;
			return pressTaken = true;
		}

		internal static string Name(Object o) { return o ? o.name : "none"; }

		/// <summary>A black greyscale PNG of that size.</summary>
		internal static void WriteBlankPng(string file, int width, int height)
		{
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
				z.Write(new byte[(width + 1) * height]);
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			using FileStream png = File.Create(file);
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			foreach (var (type, data) in new[] { ("IHDR", header), ("IDAT", pixels.ToArray()), ("IEND", new byte[0]) })
			{
				byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray(), number = new byte[4];
				BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
				png.Write(number);
				png.Write(body);
				uint crc = 0xFFFFFFFF;
				foreach (byte b in body)
					crc = Crc(crc, b);
				BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
				png.Write(number);
			}
		}

		static uint Crc(uint crc, byte b)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			return crc;
		}
	}
}
