// Stand-in for the UI toolkit: animations of alpha, position and scale along an easing curve, stepped by the engine's frame loop.
using System;
using System.Collections;
using UnityEngine;

public class UIAnimation
{
	internal enum Property { Alpha, Position, Scale }

	readonly UIObject target;
	readonly Property property;
	readonly float duration;
	readonly Vector3 from, to;
	readonly Func<float, float> ease;
	float elapsed;
	bool done;

	internal UIAnimation(UIObject target, Property property, float duration, Vector3 to, Func<float, float> ease) {
		this.target = target;
		this.property = property;
		this.duration = duration;
		this.to = to;
		this.ease = ease;
		from = read();
		Host.addTween(step);
	}

	Vector3 read() {
		switch (property) {
		case Property.Alpha: return new Vector3(target.alpha, 0f, 0f);
		case Property.Position: return target.position;
		default: return target.scale;
		}
	}

	void write(Vector3 v) {
		switch (property) {
		case Property.Alpha: target.alpha = v.x; break;
		case Property.Position: target.position = v; break;
		default: target.scale = v; break;
		}
	}

	// Ended early by a newer animation of the same kind on the same object.
	internal void stop() { done = true; }

	// Once a frame, after Time.deltaTime has advanced; false once the end value is set.
	bool step() {
		if (done) return false;
		elapsed += Time.deltaTime;
		float t = duration > 0f ? elapsed / duration : 1f;
		if (t >= 1f - 1e-4f) {
			write(to);
			done = true;
			return false;
		}
		float e = ease(t);
		write(from + (to - from) * e);
		return true;
	}

	// For a coroutine to yield to: it goes on once the animation has ended.
	public IEnumerator chain() {
		while (!done) yield return null;
	}
}

// Curves from 0 to 1 over t in 0..1.
public static class Easing
{
	public static class Linear
	{
		public static float easeIn(float t) { return t; }
		public static float easeOut(float t) { return t; }
		public static float easeInOut(float t) { return t; }
	}

	public static class Sinusoidal
	{
		public static float easeInOut(float t) { return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f); }
	}

	public static class Quartic
	{
		public static float easeInOut(float t) {
			t *= 2f;
			if (t < 1f) return 0.5f * t * t * t * t;
			t -= 2f;
			return -0.5f * (t * t * t * t - 2f);
		}
	}
}
