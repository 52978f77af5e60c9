// Stand-in for the Unity engine: 2D bodies, box colliders and a plain physics step with contact
// and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class PhysicsMaterial2D : Object {
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public sealed class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;

		internal abstract Bounds LocalBox { get; }

		/// <summary>The world box around the collider, rotation included.</summary>
		public Bounds bounds { get { return transform.TransformBox(LocalBox.center, LocalBox.size); } }

		internal Bounds SpriteBox() {
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			return spriteRenderer != null && spriteRenderer.sprite != null ? spriteRenderer.sprite.bounds : new Bounds(Vector3.zero, new Vector3(1, 1, 0));
		}
	}

	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		/// <summary>A new box fits the object's sprite.</summary>
		internal override void OnAdded() {
			Bounds box = SpriteBox();
			size = box.size;
			center = box.center;
		}

		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	/// <summary>Outlines the object's sprite rectangle.</summary>
	public sealed class PolygonCollider2D : Collider2D {
		internal override Bounds LocalBox { get { return SpriteBox(); } }
	}

	public sealed class Collision2D {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get; internal set; }
	}

	internal static class Physics2D {
		const float Gravity = -9.81f, Touching = 0.01f;

		/// <summary>Touching pairs from the last step: a collider of a body, the other, trigger or not.</summary>
		internal static readonly List<(Collider2D own, Collider2D other, bool trigger)> contacts = new List<(Collider2D, Collider2D, bool)>();

		/// <summary>
		/// Moves the bodies, pushes dynamic ones out of solid colliders along the shallower axis, then
		/// sends Enter, Stay and Exit messages for what touches now against what touched before.
		/// </summary>
		internal static void Step(float deltaTime) {
			List<Collider2D> colliders = new List<Collider2D>();
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (Component component in Engine.components) {
				if (component.destroyed || !component.gameObject.activeInHierarchy) continue;
				if (component is Collider2D collider && collider.enabled) colliders.Add(collider);
				else if (component is Rigidbody2D body) bodies.Add(body);
			}

			List<(Collider2D, Collider2D, bool)> touching = new List<(Collider2D, Collider2D, bool)>();
			foreach (Rigidbody2D body in bodies) {
				if (!body.isKinematic) {
					body.velocity = new Vector2(body.velocity.x, body.velocity.y + Gravity * body.gravityScale * deltaTime);
					body.transform.position = body.transform.position + (Vector3)body.velocity * deltaTime;
				}
				foreach (Collider2D own in colliders) {
					if (own.gameObject != body.gameObject) continue;
					foreach (Collider2D other in colliders) {
						if (other.gameObject == body.gameObject) continue;
						bool trigger = own.isTrigger || other.isTrigger;
						if (trigger ? Overlap(own.bounds, other.bounds, 0) : !body.isKinematic && PushOut(body, own, other)) touching.Add((own, other, trigger));
					}
				}
			}

			foreach ((Collider2D own, Collider2D other, bool trigger) pair in contacts) {
				if (!touching.Contains(pair)) Message(pair, "Exit");
			}
			List<(Collider2D, Collider2D, bool)> before = new List<(Collider2D, Collider2D, bool)>(contacts);
			contacts.Clear();
			contacts.AddRange(touching);
			foreach ((Collider2D own, Collider2D other, bool trigger) pair in touching) {
				if (!before.Contains(pair)) Message(pair, "Enter");
				else if (!pair.trigger) Message(pair, "Stay");
			}
		}

		static bool Overlap(Bounds a, Bounds b, float margin) {
			return a.max.x - b.min.x > -margin && b.max.x - a.min.x > -margin && a.max.y - b.min.y > -margin && b.max.y - a.min.y > -margin;
		}

		/// <summary>Pushes the body out of the other collider; true while the two touch.</summary>
		static bool PushOut(Rigidbody2D body, Collider2D own, Collider2D other) {
			Bounds a = own.bounds, b = other.bounds;
			if (!Overlap(a, b, Touching)) return false;
			float overlapX = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
			float overlapY = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
			if (overlapX <= 0 || overlapY <= 0) return true;
			if (overlapX < overlapY) {
				float side = a.center.x < b.center.x ? -1 : 1;
				body.transform.position = body.transform.position + new Vector3(side * overlapX, 0);
				if (body.velocity.x * side < 0) body.velocity = new Vector2(0, body.velocity.y);
			} else {
				float side = a.center.y < b.center.y ? -1 : 1;
				body.transform.position = body.transform.position + new Vector3(0, side * overlapY);
				if (body.velocity.y * side < 0) body.velocity = new Vector2(body.velocity.x, 0);
			}
			return true;
		}

		/// <summary>OnCollision…2D or OnTrigger…2D to the scripts of both objects.</summary>
		static void Message((Collider2D own, Collider2D other, bool trigger) pair, string phase) {
			if (pair.trigger) {
				Engine.SendTo(pair.own.gameObject, "OnTrigger" + phase + "2D", pair.other);
				Engine.SendTo(pair.other.gameObject, "OnTrigger" + phase + "2D", pair.own);
			} else {
				Engine.SendTo(pair.own.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = pair.other.gameObject, collider = pair.other });
				Engine.SendTo(pair.other.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = pair.own.gameObject, collider = pair.own });
			}
		}
	}
}
