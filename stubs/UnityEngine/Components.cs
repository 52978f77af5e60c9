// Stand-in for the Unity engine: renderers, the camera and its view planes, GUI texture,
// Animator, Animation, audio and particles. Nothing is drawn or heard; they hold what the game
// sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's rectangle through the world transform.</summary>
		public override Bounds bounds {
			get { return sprite == null ? base.bounds : transform.TransformBox(sprite.bounds.center, sprite.bounds.size); }
		}
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject found = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}
	}

	public static class GeometryUtility {
		/// <summary>Left, right, bottom, top, near and far planes of an orthographic camera, facing in.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			Vector3 at = camera.transform.position;
			float halfHeight = camera.orthographicSize, halfWidth = halfHeight * camera.aspect;
			return new[] {
				new Plane(new Vector3(1, 0, 0), -(at.x - halfWidth)),
				new Plane(new Vector3(-1, 0, 0), at.x + halfWidth),
				new Plane(new Vector3(0, 1, 0), -(at.y - halfHeight)),
				new Plane(new Vector3(0, -1, 0), at.y + halfHeight),
				new Plane(new Vector3(0, 0, 1), -(at.z + camera.nearClipPlane)),
				new Plane(new Vector3(0, 0, -1), at.z + camera.farClipPlane),
			};
		}

		/// <summary>False when the box lies wholly behind any one plane.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			foreach (Plane plane in planes) {
				Vector3 nearest = new Vector3(
					plane.normal.x >= 0 ? bounds.max.x : bounds.min.x,
					plane.normal.y >= 0 ? bounds.max.y : bounds.min.y,
					plane.normal.z >= 0 ? bounds.max.z : bounds.min.z);
				if (plane.GetDistanceToPoint(nearest) < 0) return false;
			}
			return true;
		}
	}

	public sealed class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = Color.white;
	}

	/// <summary>
	/// Records each trigger. The level may give a trigger an action on the transform, standing in
	/// for the animation clip it would start; it runs while the Animator is enabled.
	/// </summary>
	public sealed class Animator : Behaviour {
		public readonly Dictionary<string, Action<Transform>> clips = new Dictionary<string, Action<Transform>>();
		public string lastTrigger;

		public void SetTrigger(string name) {
			lastTrigger = name;
			if (enabled && gameObject.activeInHierarchy && clips.TryGetValue(name, out Action<Transform> clip)) clip(transform);
		}
	}

	public sealed class Animation : Behaviour {
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>There is no sound device: a one-shot clip leaves nothing to hold.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public sealed class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class CanvasGroup : Component {
		public bool blocksRaycasts = true;
	}
}
