/*
 * Each Swap advances currentTexture and wraps to 0 past the last texture. It then applies that
 * texture to this renderer's material, records the swap for GetSwapped and adds 0.001 to the
 * progress bar.
 */
using UnityEngine;

public class SwapTextures : MonoBehaviour
{
    public Texture[] textures; // think inverse wrapping here.
    public int currentTexture = 0; // think inverse wrapping here.
    private bool hasSwapped;
    public ProgressBar progressBar;

    public void Swap()
    {
        currentTexture += 1;
        currentTexture %= textures.Length; // simplified mod
        GetComponent<Renderer>().material.mainTexture = textures[currentTexture];
        hasSwapped = true;
        progressBar.IncrementProgress(0.001f);
        
    }

    public bool GetSwapped()
    {
        return hasSwapped;
    }
}
