// Stand-in for the Unity engine (namespace UnityEngine): only the members the game calls.
// This file: value types, built-in components and assets.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new Vector3 (0f, 0f, 0f);
	public static Vector3 one => new Vector3 (1f, 1f, 1f);
	public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

	// Degrees; Unity's order: z, then x, then y.
	public static Quaternion Euler (float x, float y, float z) {
		double h = Math.PI / 360.0;
		double cx = Math.Cos (x * h), sx = Math.Sin (x * h);
		double cy = Math.Cos (y * h), sy = Math.Sin (y * h);
		double cz = Math.Cos (z * h), sz = Math.Sin (z * h);
		return new Quaternion (
			(float)(cy * sx * cz + sy * cx * sz),
			(float)(sy * cx * cz - cy * sx * sz),
			(float)(cy * cx * sz - sy * sx * cz),
			(float)(cy * cx * cz + sy * sx * sz));
	}

	public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
}

public class Collider : Component { public bool enabled { get; set; } = true; }

public class BoxCollider : Collider { }

public class ParticleEmitter : Component { public bool emit { get; set; } = true; }

public class ParticleSystem : Component { }

public class Texture : Object {
	internal Texture () { }

	public int width { get; internal set; }
	public int height { get; internal set; }
}

public class Texture2D : Texture { internal Texture2D (int width, int height) { this.width = width; this.height = height; } }

public sealed class AudioClip : Object {
	internal AudioClip () { }

	public float length { get; internal set; }
}

// isPlaying follows game time: a clip plays for its length unless it loops.
public class AudioSource : Behaviour {
	double playStart, oneShotEnd = -1;
	bool playing;

	public AudioClip clip { get; set; }
	public bool loop { get; set; }
	public float volume { get; set; } = 1f;

	public bool isPlaying => playing && clip != null && (loop || Host.now < playStart + clip.length) || Host.now < oneShotEnd;

	public void Play () { playing = clip != null; playStart = Host.now; }
	public void Stop () { playing = false; oneShotEnd = -1; }

	public void PlayOneShot (AudioClip clip) {
		if (clip != null)
			oneShotEnd = Math.Max (oneShotEnd, Host.now + clip.length);
	}

	internal override void ResetForClone (GameObject owner) {
		base.ResetForClone (owner);
		Stop ();
	}
}

public class Material : Object {
	// A null source gives a blank material (Unity would throw).
	public Material (Material source) {
		if (source != null) {
			name = source.name;
			renderQueue = source.renderQueue;
		}
	}

	public int renderQueue { get; set; }
}

public class Renderer : Component {
	bool instanced;

	public Material sharedMaterial { get; set; }

	// Reading makes (once) this renderer's own copy of the shared material, like Unity.
	public Material material {
		get {
			if (!instanced && sharedMaterial != null) {
				sharedMaterial = new Material (sharedMaterial);
				instanced = true;
			}
			return sharedMaterial;
		}
		set { sharedMaterial = value; instanced = true; }
	}
}
