/*
 * Spins its GameObject about its local Y axis at speed degrees per second, so the turn rate does
 * not depend on frame rate.
 */
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1, 100)]
		public float speed = 5;

		void Update()
		{
			transform.Rotate (0, speed * Time.deltaTime, 0);
		}
	}
}
