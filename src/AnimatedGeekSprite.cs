/*
 * Plays a named frame sequence on the sibling GeekSprite. Play looks the name up in that sprite's
 * collection. Update advances elapsed time and, whenever the computed frame index changes, swaps
 * in that frame's sprite and config. Stop resets time and frame, while Pause only halts playback.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(GeekSprite))]
public class AnimatedGeekSprite : MonoBehaviour
{
    [HideInInspector]
    private float position = 0f;
    private bool isPlaying = false;

    [HideInInspector]
    public GeekSpriteAnimation currentAnimation = null;
    [HideInInspector]
    public int frame;

    public List<string> animations = new List<string>();
    public float speedMulti = 1;

    GeekSprite geekSprite
    {
        get { return GetComponent<GeekSprite>(); }
    }

    void Start()
    {
        position = 0f;
        isPlaying = false;

        if (currentAnimation != null)
            isPlaying = true;
    }

    void Update()
    {
        if (isPlaying && currentAnimation != null)
        {
            position += Time.deltaTime;
            // Elapsed time times frameRate times speedMulti, floored and wrapped. At 30 fps, speed
            // 1 and 8 frames, 0.3 s gives 9, so frame 1.
            int nextFrame = Mathf.FloorToInt((position / (1f / (currentAnimation.frameRate * speedMulti)))) % currentAnimation.sprites.Count;

            if (frame != nextFrame)
            {
                frame = nextFrame;
                geekSprite.SwapSprite(currentAnimation.sprites[frame], currentAnimation.sprites[frame].config);
            }
        }
    }

    public bool Play(string name)
    {
        List<GeekSpriteAnimation> anims = geekSprite.sprite.collection.animations;

        foreach (var anim in anims)
        {
            if (anim.name == name)
            {
                // Replaying the current animation keeps its position, so Pause then Play resumes
                // where it left off.
                if (currentAnimation != anim)
                    Stop();
                currentAnimation = anim;
                isPlaying = true;
                return true;
            }
        }

        return false;
    }

    void OnEnable()
    {
        geekSprite.hideFlags = HideFlags.HideInInspector;
    }

    void OnDisable()
    {
        geekSprite.hideFlags = HideFlags.None;
    }

    public void ClearAnimation()
    {
        Stop();
        currentAnimation = null;
    }

    public void Stop()
    {
        isPlaying = false;
        position = 0f;
        // -1 matches no real frame, so the next Update always swaps, even when the index is 0.
        frame = -1;
    }

    public void Pause()
    {
        isPlaying = false;
    }
}
