// Stand-in for 2D Toolkit (Unikron Software): sprites, text meshes and progress bars keep their sprite name, text and
// value; an animator's clip ends after its length of game time and then calls AnimationCompleted.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public string spriteName;

	public bool SetSprite(string newSpriteName)
	{
		spriteName = newSpriteName;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dSpriteAnimationClip
{
	public float length = 1f;	// every clip lasts one second of game time here
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	float clipTime;

	public void Play(string name)
	{
		clip = new tk2dSpriteAnimationClip();
		clipTime = 0f;
	}

	public void Stop()
	{
		clip = null;
	}

	void Update()
	{
		if (clip == null) return;
		clipTime += Time.deltaTime;
		if (clipTime < clip.length) return;
		tk2dSpriteAnimationClip done = clip;
		clip = null;
		if (AnimationCompleted != null) AnimationCompleted(this, done);
	}
}
