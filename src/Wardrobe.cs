/*
 * Holds animation items and finds one by id. Array.Find gives the first match, or the type's
 * default when nothing matches.
 */
using System;

public class Wardrobe
{
	private AnimationItem[] animationItems;

	public Wardrobe(AnimationItem[] animationItems)
	{
		this.animationItems = animationItems;
	}

	public AnimationItem GetAnimationItemById(int id)
	{
		return Array.Find(animationItems, a => a.id == id);
	}
}
