/*
 * Converts packed integer colors into Unity Colors. fromHex reads 0xRRGGBB with full alpha, and
 * fromHex32 reads 0xRRGGBBAA; e.g. 0xFF8000 gives r 1, g 128/255 ≈ 0.502 and b 0.
 */
using UnityEngine;

public class ColorUtil {
  
  public static Color fromHex(uint color) {
    uint r = (color >> 16) & 0xFF;
    uint g = (color >> 8) & 0xFF;
    uint b = color & 0xFF;
    return new Color(r/255f, g/255f, b/255f, 1f);
  }
  
  public static Color fromHex32(uint color) {
    uint r = (color >> 24) & 0xFF;
    uint g = (color >> 16) & 0xFF;
    uint b = (color >> 8) & 0xFF;
    uint a = (color >> 0) & 0xFF;
    return new Color(r/255f, g/255f, b/255f, a/255f);
  }
}
