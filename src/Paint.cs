using UnityEngine;

/// <summary>
/// Fills the sprite with zeroAlpha while copying alpha from spriteRendererComponent1's texture, so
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

	// The variables that will be used in the colorization and can replace by simply Color zeroAlpha = Color.red.
	private Color zeroAlpha;
	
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
		zeroAlpha = Color.red;
	}
	
	// Update is called every frames.
	private void Update () {

        // Runs every frame the button is held. Each frame rebuilds the full texture and creates a
        // new sprite.
        if (Input.GetMouseButton(0)) {
            MouseClick();
		}
	}
	
	// Function called when the cursor is clicking on a pixel of the sprite.
	public void MouseClick () {

		// Initialisation of the mousePosition.
		Vector2 mousePosition = Vector2.zero;
		
		// Get the mousePosition in world space of the cursor.
		mousePosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		// For each pixel in the texture...
		for (int y = 0; y < width; y++) {
			// The outer index runs to width and is passed as GetPixel's x argument. The inner
			// index runs to height and is passed as y. This keeps both coordinates in range.
			for (int x = 0; x < height; x++) {
                // Only alpha comes from the source, so transparent areas stay transparent whatever
                // the colour.
                float alp = texture1.GetPixel(y, x).a;

					// Set the pixels colors.
					texture.SetPixel (y, x, new Color (zeroAlpha.r, zeroAlpha.g, zeroAlpha.b, alp));
			}
		}
		// Create the new texture.
		texture.Apply ();
		
		// Apply the new created texture.
		spriteRendererComponent.sprite = Sprite.Create (texture, spriteRendererComponent1.sprite.rect, new Vector2 (0.5f, 0.5f));
	}
}
