// Stand-in for SpriteManager 2's SpriteRoot: holds a sprite's hidden state, colour and size.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public bool hideAtStart = false;
	public bool autoResize = true;
	public bool pixelPerfect = false;
	public Color color = Color.white;
	public float width;
	public float height;

	protected bool m_hidden = false;

	protected virtual void Start()
	{
		if (hideAtStart)
			Hide(true);
	}

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
		if (renderer != null)
			renderer.enabled = !tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}

	public virtual void SetColor(Color c)
	{
		color = c;
		if (renderer != null && renderer.material != null)
			renderer.material.color = c;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	/// <summary>
	/// The camera is ignored here; SpriteManager 2 keeps it to size pixel-perfect sprites.
	/// </summary>
	public void SetCamera(Camera c)
	{
	}
}
