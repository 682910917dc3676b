// Stand-in for the Unity engine's built-in components and services: Camera, Screen, Input, Physics,
// LayerMask, Light, Renderer, Material, Texture, TextMesh, Animation, AudioSource, AudioClip,
// RenderSettings and Social. Nothing is drawn or played; what would be seen or heard is logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Screen size is fixed at 1280 by 720. Renderer.material is a plain field, so the material is
	/// shared, where Unity copies it for each renderer on first access.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;

		/// <summary>
		/// Falls back to the first active, enabled camera found with any tag, where Unity gives
		/// null when no enabled camera is tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.Objects())
					if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
					{
						if (go.tag == "MainCamera") return c;
						first = first ?? c;
					}
				return first;
			}
		}

		float HalfHeight(float depth) { return depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * Aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (local.z <= 1e-5f) return new Vector3(-1, -1, local.z);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * Aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, (ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position).normalized); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	// The player's tap puts the pointer on an object: its screen point and a press for that frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static GameObject pointed;
		static int pressedFrame = -1;
		static int frame;

		public static void PointAt(GameObject target)
		{
			pointed = target;
			Camera cam = Camera.main;
			if (cam != null && target != null) mousePosition = cam.WorldToScreenPoint(target.transform.position);
			pressedFrame = frame + 1;
		}
		internal static void NextFrame() { frame++; }
		internal static void Clear() { pointed = null; pressedFrame = -1; frame = 0; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && frame == pressedFrame; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component { }

	public static class Physics
	{
		// Hits the object under the pointer when it (or a parent) has a Collider and its layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			// The ray's direction is not used: only the pointed object and its parents are tried,
			// unlike Unity's cast through the scene.
			for (GameObject go = Input.pointed; go != null && go.activeInHierarchy; go = go.transform.parent?.gameObject)
			{
				if (go.GetComponent<Collider>() == null) continue;
				float distance = (go.transform.position - ray.origin).magnitude;
				if ((layerMask & (1 << go.layer)) == 0 || distance > maxDistance) return false;
				hit.collider = go.GetComponent<Collider>();
				return true;
			}
			return false;
		}
	}

	public struct LayerMask
	{
		public int value;
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "player", "enemy", "kings", "", "interactive", "interactive2" };
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string clip)
		{
			playing = clip;
			return true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip sound) { Engine.Write("Sound: " + (sound == null ? "none" : sound.name)); }
		public void Play() { PlayOneShot(clip); }
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor = Color.white;
	}

	public static class Social
	{
		public static void ShowAchievementsUI() { Engine.Write("Social: achievements shown"); }
	}
}
