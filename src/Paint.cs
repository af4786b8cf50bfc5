using UnityEngine;

/// <summary>
/// Fills the sprite with paintColor while copying alpha from spriteRendererComponent1's texture, so
/// the colour takes that sprite's shape.
/// </summary>
public class Paint : MonoBehaviour {

    public SpriteRenderer spriteRendererComponent1;

    Texture2D texture1;
	// The Gameobject that contains the sprite we want to modify.
	public GameObject gameObject;

	// The SpriteRenderer.
	SpriteRenderer spriteRendererComponent;

	// The  Texture2D that contains the texture.
	Texture2D texture;

	// IMPORTANT : IN THE INSPECTOR OF UNITY, GO TO YOUR SPRITE, AND IN THE IMPORTER MENU, SCROLL DOWN A BIT TO CHECK THE READABLE BUTTON.

	// The variables that will be used in the colorization and can replace by simply Color paintColor = Color.red.
	private Color paintColor;
	
	// The width of the texture.
	private int width;
	
	// The height of the texture.
	private int height;
	
	// Start is called before the first frame update.
	void Start () {
		// Initialisation of the spriteRenderer
		spriteRendererComponent = transform.GetComponent<SpriteRenderer> ();

        texture1 = spriteRendererComponent1.sprite.texture;
        
        // Initialisation of the width of the texture.
        width = spriteRendererComponent1.sprite.texture.width;
		
		// Initialisation of the height of the texture.
		height = spriteRendererComponent1.sprite.texture.height;
		
		// Initialisation of the texture.
		texture = new Texture2D (width, height);
		
		// Initialisation of the color.
		paintColor = Color.red;
	}
	
	// Update is called every frames.
	private void Update () {

        // Runs every frame the button is held. Each frame rebuilds the full texture.
        if (Input.GetMouseButton(0)) {
            MouseClick();
		}
	}
	
	// Function called when the cursor is clicking on a pixel of the sprite.
	public void MouseClick () {

		// For each pixel in the texture...
		for (int x = 0; x < width; x++) {
			for (int y = 0; y < height; y++) {
                // Only alpha comes from the source, so transparent areas stay transparent whatever
                // the colour.
                float alp = texture1.GetPixel(x, y).a;

					// Set the pixels colors.
					texture.SetPixel (x, y, new Color (paintColor.r, paintColor.g, paintColor.b, alp));
			}
		}
		// Create the new texture.
		texture.Apply ();
		
		// Apply the new created texture, in a sprite made once; later frames reuse it.
		if (spriteRendererComponent.sprite == null || spriteRendererComponent.sprite.texture != texture)
			spriteRendererComponent.sprite = Sprite.Create (texture, spriteRendererComponent1.sprite.rect, new Vector2 (0.5f, 0.5f));
	}
}
