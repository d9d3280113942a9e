// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): plain components whose
// values the host reads and sets; a button click or slider move runs the listeners as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		string _text = "";
		/// <summary>Null reads back as empty, as Unity's Text.</summary>
		public string text { get => _text; set => _text = value ?? ""; }
	}

	public class Image : Graphic { }

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// These are plain fields here, so changing minValue or maxValue does not clamp value
		/// again. In Unity they are properties that do.
		/// </summary>
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		float _value;

		/// <summary>Clamped to the range; a change runs the listeners.</summary>
		public float value
		{
			get => _value;
			set
			{
				float v = Mathf.Clamp(wholeNumbers ? MathF.Round(value) : value, minValue, maxValue);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem _current;
		public static EventSystem current => _current ??= new EventSystem();
		/// <summary>
		/// This does nothing here, so no selection is kept. Unity selects the object and sends
		/// select and deselect events.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	/// <summary>Scenes by build index; the host registers the code that builds each one.</summary>
	public static class SceneManager
	{
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<int> loaded = new List<int>();

		/// <summary>Host: the builder that makes a scene's objects.</summary>
		public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation();
			op.activate = () => Activate(sceneBuildIndex, mode);
			PlayerLoop.Load(op);
			return op;
		}

		/// <summary>
		/// This builds the scene at once, inside this call. Unity's LoadScene finishes the load on
		/// the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Activate(sceneBuildIndex, mode);

		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
		{
			Drop(g => g.scene == sceneBuildIndex);
			loaded.Remove(sceneBuildIndex);
			return new AsyncOperation { isDone = true, progress = 1f };
		}

		/// <summary>Host: which scenes are loaded now.</summary>
		public static IReadOnlyList<int> Loaded => loaded;

		static void Drop(Func<GameObject, bool> which)
		{
			foreach (var g in PlayerLoop.objects.ToArray())
				if (g.transform.parent == null && which(g)) g.DestroyTree();
		}

		static void Activate(int index, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				Drop(g => !g.keep);
				loaded.Clear();
			}
			loaded.Add(index);
			int previous = PlayerLoop.buildingScene;
			PlayerLoop.buildingScene = index;
			try { builders[index](); }
			finally { if (mode == LoadSceneMode.Additive) PlayerLoop.buildingScene = previous; }
		}
	}
}
