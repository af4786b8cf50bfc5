using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brushes the chosen palette colour in a disc around the touch onto a writable copy of this
/// Image's texture. Alpha is taken from the nail, so paint only shows where the nail is opaque.
/// </summary>
public class PaintImage : MonoBehaviour {

    public int colorIndex;
    public int colorRadius;

    public Image nailImage;
    Texture2D nailTexture;

    // The width of the texture.
    int width;

    // The height of the texture.
    int height;


    // The  Texture2D that contains the texture.
    Texture2D texture;

    // IMPORTANT : IN THE INSPECTOR OF UNITY, GO TO YOUR SPRITE, AND IN THE IMPORTER MENU, SCROLL DOWN A BIT TO CHECK THE READABLE BUTTON.

    // The variables that will be used in the colorization and can replace by simply Color paintColor = Color.red.
    private Color paintColor;
    
    Image coloringLayer;

    void Start() {
        coloringLayer = transform.GetComponent<Image>();

        nailTexture = nailImage.sprite.texture;


        // Initialisation of the width of the texture.
        width = nailTexture.width;

        // Initialisation of the height of the texture.
        height = nailTexture.height;

        // Initialisation of the texture.
        texture = new Texture2D(width, height);

        // Copies the layer's starting pixels into a writable texture. The bounds come from the
        // nail texture, so the two textures are expected to have the same size.
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                texture.SetPixel(x, y, coloringLayer.sprite.texture.GetPixel(x,y));
            }
        }
        // Create the new texture.
        texture.Apply();

        // Apply the new created texture.
        coloringLayer.sprite = Sprite.Create(texture, nailImage.sprite.rect, new Vector2(0.5f, 0.5f));
        
    }

    // Update is called every frames.
    private void Update() {
        // Paints only while GamePlay is in paint mode. The colour is re-read every frame, so a
        // palette change applies at once.
        if (GamePlay.m_instance.paintMode) {
            paintColor = Colors.instance.colorList[colorIndex];
            if (Input.GetMouseButton(0)) {
                Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                MouseClick(pos);
            }
        }
    }

    // Function called when the cursor is clicking on a pixel of the sprite.
    public void MouseClick(Vector2 position) {

        Vector2 p = getSpriteTouchedPosition(position);

        int range = colorRadius;
        // Offsets run from -range to range on both axes, so the disc reaches its radius on every side.
        for (int i = -range; i <= range; i++) {
            for (int j = -range; j <= range; j++) {
                // Skips offsets that fall outside the texture.
                if (p.x + i < 0 || p.x+ i >= width || p.y + j < 0 || p.y + j >= height) continue;
                // Keeps offsets with i²+j² ≤ r². With radius 3, (2,2) passes since 8 ≤ 9, but
                // (-3,1) fails since 10 > 9.
                if (i * i + j * j > range*range) continue;

                float alp = nailTexture.GetPixel((int)(p.x + i), (int)(p.y + j)).a;
                texture.SetPixel((int)(p.x+i), (int)(p.y+j), new Color(paintColor.r, paintColor.g, paintColor.b, alp));

            }

        }

        // Create the new texture.
        texture.Apply();

        // The sprite made in Start already shows this texture; a new one is made only if the
        // layer's sprite was swapped since.
        if (coloringLayer.sprite.texture != texture)
            coloringLayer.sprite = Sprite.Create(texture, nailImage.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Maps a screen point to texture pixels by going into local space and shifting by half the
    /// size. This assumes one local unit per pixel and a centred pivot. For example, local (-10,5)
    /// on a 200x300 texture gives (90,155).
    /// </summary>
    private Vector2 getSpriteTouchedPosition(Vector2 position) {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(position);
        // Puts the point on this object's plane before the inverse transform.
        worldPoint.z = transform.position.z;

        worldPoint = transform.InverseTransformPoint(worldPoint);

        // Floored, so local x of -0.5 lands on the column left of the centre and 0.5 on the centre.
        int x = Mathf.FloorToInt(worldPoint.x) + width / 2;
        int y = Mathf.FloorToInt(worldPoint.y) + height / 2;

        return new Vector2(x, y);

    }
}
