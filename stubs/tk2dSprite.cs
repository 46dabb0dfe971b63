// Stand-in for the 2D Toolkit sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
