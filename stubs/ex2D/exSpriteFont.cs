// Stand-in for ex2D's exSpriteFont, the text sprite of the ex2D plugin: it holds the text and draws nothing.
public class exSpriteFont : UnityEngine.Behaviour {
	public string text;
}
