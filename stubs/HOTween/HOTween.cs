// Stand-in for HOTween: tweens a Color field or property of a target, driven by the engine stand-in's frame loop.
using System;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal string property;
		internal PlugColor plug;
		internal float delay;
		internal Action onComplete;

		public TweenParms Prop(string propertyName, PlugColor plugin) {
			property = propertyName;
			plug = plugin;
			return this;
		}

		public TweenParms Delay(float seconds) {
			delay = seconds;
			return this;
		}

		public TweenParms OnComplete(Action callback) {
			onComplete = callback;
			return this;
		}
	}

	public static class HOTween
	{
		// After the delay, moves the property linearly from its value at that moment to the plug's colour over
		// the duration, then calls OnComplete.
		public static void To(object target, float duration, TweenParms parms) {
			Type type = target.GetType();
			FieldInfo field = type.GetField(parms.property);
			PropertyInfo property = field == null ? type.GetProperty(parms.property) : null;
			if (field == null && property == null) throw new ArgumentException("HOTween: " + type.Name + " has no member " + parms.property);

			float elapsed = 0f;
			bool started = false;
			Color from = Color.white;
			Host.addTween(() => {
				elapsed += Time.deltaTime;
				if (elapsed < parms.delay) return true;
				if (!started) {
					started = true;
					from = (Color)(field != null ? field.GetValue(target) : property.GetValue(target));
				}
				float t = duration > 0f ? (elapsed - parms.delay) / duration : 1f;
				Color value = Color.Lerp(from, parms.plug.endValue, t);
				if (field != null) field.SetValue(target, value);
				else property.SetValue(target, value);
				if (t < 1f) return true;
				if (parms.onComplete != null) parms.onComplete();
				return false;
			});
		}
	}
}

namespace Holoville.HOTween.Plugins.Core
{
	public class PlugColor
	{
		internal readonly Color endValue;

		public PlugColor(Color endValue) { this.endValue = endValue; }
	}
}
