// Stand-in for the JPGEncoder script (global class): encodes a Texture2D through the engine stand-in's Texture2D.EncodeToJPG (which has no quality setting).
using UnityEngine;

public class JPGEncoder
{
    public bool isDone;

    private Texture2D image;
    private byte[] bytes;

    public JPGEncoder(Texture2D texture, int quality)
    {
        image = texture;
    }

    public void doEncoding()
    {
        bytes = image.EncodeToJPG();
        isDone = true;
    }

    public byte[] GetBytes()
    {
        return bytes;
    }
}
