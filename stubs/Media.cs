// Stand-in for the Unity engine's assets, audio, animation and immediate-mode GUI (UnityEngine).
// Textures and clips are blank placeholders with a name and a size; there is no sound device, so each
// play writes a line to the log; the GUI draws nothing and keeps a list of what each frame drew.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
		public Texture(string name, int width, int height) { this.name = name; this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("audio: " + name + " plays " + Host.Name(clip) + (loop ? " (loop)" : ""));
		}

		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volume = 1) { Debug.Log("audio: " + name + " plays once " + Host.Name(clip)); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("audio: " + Host.Name(clip) + " plays at " + position); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum WrapMode { Once, Loop }

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState
	{
		public WrapMode wrapMode;
		public float speed = 1;
		public float length;
	}

	/// <summary>One clip plays at a time, until another is played or it is stopped.</summary>
	public class Animation : Behaviour
	{
		[NoCopy] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public void Play(string name, PlayMode mode = PlayMode.StopSameLayer) { playing = name; }
		public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { playing = name; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class GUIStyle
	{
		public float fixedWidth, fixedHeight;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
		public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle(), verticalSliderThumb = new GUIStyle();
	}

	public enum EventType { Repaint }

	/// <summary>The host calls OnGUI once a frame, as the repaint.</summary>
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	/// <summary>A control takes this frame's press when it is the first drawn under it.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static int depth;

		public static bool Button(Rect position, string text, GUIStyle style = null) { return Host.Draw("Button", position, text, true); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Host.Draw("Button", position, Host.Name(image), true); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.Draw("Label", position, text, false); }
		public static void DrawTexture(Rect position, Texture image) { Host.Draw("Texture", position, Host.Name(image), false); }

		/// <summary>The value at the press's height inside its rect, else the value given.</summary>
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			if (!Host.Draw("Slider", position, value.ToString("0.##", CultureInfo.InvariantCulture), true))
				return value;
			return topValue + (bottomValue - topValue) * (Host.touch.Value.y - position.y) / position.height;
		}
	}
}
