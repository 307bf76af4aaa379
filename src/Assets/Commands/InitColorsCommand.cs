/*
 * Builds eight named color palettes, LEVEL_0 to LEVEL_6 plus LEVEL_LOOP, and hands them to the
 * color manager in that order. Each palette maps string keys to Unity colors. Colors are written
 * as 0–255 channel values divided by 255, with alpha given directly. Nothing is read back here, so
 * the palettes are only data for the manager to look up later.
 */
using UnityEngine;

public class InitColorsCommand : AbstractCommand
{
	public InitColorsCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		// Each component is a byte value over 255, which gives a value from 0 to 1. For example,
		// 116/255 ≈ 0.455, and 1f stands for 255. The same eight keys are added to every level
		// except LEVEL_LOOP, which has seven.
		ColorLevel colorLevel = new ColorLevel("LEVEL_0");

		colorLevel.AddColor("BACKGROUND_BOTTOM", new Color(116f / 255f, 129f / 255f, 211f / 255f, 1f));
		colorLevel.AddColor("BACKGROUND_TOP", new Color(109f / 255f, 240f / 255f, 253f / 255f, 1f));
		colorLevel.AddColor("CLOUD_BACK", new Color(148f / 255f, 193f / 255f, 239f / 255f, 1f));
		colorLevel.AddColor("CLOUD_FRONT", new Color(171f / 255f, 201f / 255f, 242f / 255f, 1f));
		// BRICK_BEAM and SUNRAYS are the only keys in any level with alpha below 1, and every
		// other key is opaque. Here the beam has an alpha of 0.28.
		colorLevel.AddColor("BRICK_BEAM", new Color(212f / 255f, 254f / 255f, 1f, 0.28f));
		colorLevel.AddColor("CHECKPOINT", new Color(161f / 255f, 245f / 255f, 253f / 255f, 1f));
		colorLevel.AddColor("SUNRAYS", new Color(191f / 255f, 249f / 255f, 1f, 0.72f));
		// In every level FRIEND_SCORES uses exactly the same color as CHECKPOINT, so changing one
		// without the other breaks that match.
		colorLevel.AddColor("FRIEND_SCORES", new Color(161f / 255f, 245f / 255f, 253f / 255f, 1f));

		ColorLevel colorLevel2 = new ColorLevel("LEVEL_1");

		// From LEVEL_1 to LEVEL_4, each BACKGROUND_BOTTOM repeats the previous level's
		// BACKGROUND_TOP. Here 109, 240, 253 is LEVEL_0's top.
		colorLevel2.AddColor("BACKGROUND_BOTTOM", new Color(109f / 255f, 240f / 255f, 253f / 255f, 1f));
		colorLevel2.AddColor("BACKGROUND_TOP", new Color(92f / 255f, 225f / 255f, 145f / 255f, 1f));
		colorLevel2.AddColor("CLOUD_BACK", new Color(99f / 255f, 233f / 255f, 165f / 255f, 1f));
		colorLevel2.AddColor("CLOUD_FRONT", new Color(178f / 255f, 1f, 220f / 255f, 1f));
		colorLevel2.AddColor("BRICK_BEAM", new Color(220f / 255f, 251f / 255f, 241f / 255f, 0.28f));
		colorLevel2.AddColor("CHECKPOINT", new Color(208f / 255f, 1f, 197f / 255f, 1f));
		// SUNRAYS here is identical to LEVEL_0's value: 191, 249, 255 at 0.72 alpha.
		colorLevel2.AddColor("SUNRAYS", new Color(191f / 255f, 249f / 255f, 1f, 0.72f));
		colorLevel2.AddColor("FRIEND_SCORES", new Color(208f / 255f, 1f, 197f / 255f, 1f));

		ColorLevel colorLevel3 = new ColorLevel("LEVEL_2");

		colorLevel3.AddColor("BACKGROUND_BOTTOM", new Color(92f / 255f, 225f / 255f, 145f / 255f, 1f));
		colorLevel3.AddColor("BACKGROUND_TOP", new Color(1f, 224f / 255f, 116f / 255f, 1f));
		colorLevel3.AddColor("CLOUD_BACK", new Color(89f / 255f, 218f / 255f, 134f / 255f, 1f));
		colorLevel3.AddColor("CLOUD_FRONT", new Color(209f / 255f, 237f / 255f, 143f / 255f, 1f));
		colorLevel3.AddColor("BRICK_BEAM", new Color(1f, 1f, 220f / 255f, 0.28f));
		colorLevel3.AddColor("CHECKPOINT", new Color(254f / 255f, 1f, 179f / 255f, 1f));
		colorLevel3.AddColor("SUNRAYS", new Color(251f / 255f, 1f, 191f / 255f, 0.49f));
		colorLevel3.AddColor("FRIEND_SCORES", new Color(254f / 255f, 1f, 179f / 255f, 1f));

		ColorLevel colorLevel4 = new ColorLevel("LEVEL_3");

		colorLevel4.AddColor("BACKGROUND_BOTTOM", new Color(1f, 224f / 255f, 116f / 255f, 1f));
		colorLevel4.AddColor("BACKGROUND_TOP", new Color(245f / 255f, 168f / 255f, 86f / 255f, 1f));
		colorLevel4.AddColor("CLOUD_BACK", new Color(253f / 255f, 173f / 255f, 86f / 255f, 1f));
		colorLevel4.AddColor("CLOUD_FRONT", new Color(244f / 255f, 216f / 255f, 140f / 255f, 1f));
		colorLevel4.AddColor("BRICK_BEAM", new Color(254f / 255f, 1f, 232f / 255f, 0.2f));
		colorLevel4.AddColor("CHECKPOINT", new Color(1f, 240f / 255f, 188f / 255f, 1f));
		// This has the same RGB as LEVEL_2's SUNRAYS, but the alpha drops from 0.49 to 0.17.
		colorLevel4.AddColor("SUNRAYS", new Color(251f / 255f, 1f, 191f / 255f, 0.17f));
		colorLevel4.AddColor("FRIEND_SCORES", new Color(1f, 240f / 255f, 188f / 255f, 1f));

		ColorLevel colorLevel5 = new ColorLevel("LEVEL_4");

		colorLevel5.AddColor("BACKGROUND_BOTTOM", new Color(245f / 255f, 168f / 255f, 86f / 255f, 1f));
		colorLevel5.AddColor("BACKGROUND_TOP", new Color(246f / 255f, 74f / 255f, 123f / 255f, 1f));
		colorLevel5.AddColor("CLOUD_BACK", new Color(246f / 255f, 130f / 255f, 84f / 255f, 1f));
		colorLevel5.AddColor("CLOUD_FRONT", new Color(253f / 255f, 187f / 255f, 109f / 255f, 1f));
		colorLevel5.AddColor("BRICK_BEAM", new Color(1f, 243f / 255f, 212f / 255f, 0.14f));
		colorLevel5.AddColor("CHECKPOINT", new Color(1f, 205f / 255f, 108f / 255f, 1f));
		colorLevel5.AddColor("SUNRAYS", new Color(1f, 241f / 255f, 211f / 255f, 0.36f));
		colorLevel5.AddColor("FRIEND_SCORES", new Color(1f, 205f / 255f, 108f / 255f, 1f));

		ColorLevel colorLevel6 = new ColorLevel("LEVEL_5");

		// LEVEL_5 breaks the bottom-matches-previous-top pattern. Its bottom is 191, 19, 80, while
		// its top, 246, 74, 123, is the same as LEVEL_4's top.
		colorLevel6.AddColor("BACKGROUND_BOTTOM", new Color(191f / 255f, 19f / 255f, 80f / 255f, 1f));
		colorLevel6.AddColor("BACKGROUND_TOP", new Color(246f / 255f, 74f / 255f, 123f / 255f, 1f));
		colorLevel6.AddColor("CLOUD_BACK", new Color(154f / 255f, 44f / 255f, 96f / 255f, 1f));
		colorLevel6.AddColor("CLOUD_FRONT", new Color(210f / 255f, 52f / 255f, 123f / 255f, 1f));
		colorLevel6.AddColor("BRICK_BEAM", new Color(1f, 212f / 255f, 230f / 255f, 0.28f));
		colorLevel6.AddColor("CHECKPOINT", new Color(248f / 255f, 127f / 255f, 136f / 255f, 1f));
		colorLevel6.AddColor("SUNRAYS", new Color(252f / 255f, 116f / 255f, 132f / 255f, 0.72f));
		colorLevel6.AddColor("FRIEND_SCORES", new Color(248f / 255f, 127f / 255f, 136f / 255f, 1f));

		ColorLevel colorLevel7 = new ColorLevel("LEVEL_6");

		// LEVEL_6's bottom again repeats the previous top, 246, 74, 123. Its own top, 21, 31, 81,
		// becomes LEVEL_LOOP's bottom.
		colorLevel7.AddColor("BACKGROUND_BOTTOM", new Color(246f / 255f, 74f / 255f, 123f / 255f, 1f));
		colorLevel7.AddColor("BACKGROUND_TOP", new Color(21f / 255f, 31f / 255f, 81f / 255f, 1f));
		colorLevel7.AddColor("CLOUD_BACK", new Color(218f / 255f, 51f / 255f, 100f / 255f, 1f));
		colorLevel7.AddColor("CLOUD_FRONT", new Color(253f / 255f, 76f / 255f, 101f / 255f, 1f));
		colorLevel7.AddColor("BRICK_BEAM", new Color(1f, 211f / 255f, 223f / 255f, 0.14f));
		colorLevel7.AddColor("CHECKPOINT", new Color(253f / 255f, 76f / 255f, 101f / 255f, 1f));
		colorLevel7.AddColor("SUNRAYS", new Color(251f / 255f, 132f / 255f, 168f / 255f, 0.36f));
		colorLevel7.AddColor("FRIEND_SCORES", new Color(253f / 255f, 76f / 255f, 101f / 255f, 1f));

		// LEVEL_LOOP adds no SUNRAYS entry, so it holds seven keys where every other level holds
		// eight.
		ColorLevel colorLevel8 = new ColorLevel("LEVEL_LOOP");

		colorLevel8.AddColor("BACKGROUND_BOTTOM", new Color(21f / 255f, 31f / 255f, 81f / 255f, 1f));
		colorLevel8.AddColor("BACKGROUND_TOP", new Color(13f / 255f, 74f / 255f, 92f / 255f, 1f));
		colorLevel8.AddColor("CLOUD_BACK", new Color(54f / 255f, 196f / 255f, 232f / 255f, 1f));
		colorLevel8.AddColor("CLOUD_FRONT", new Color(54f / 255f, 154f / 255f, 206f / 255f, 1f));
		colorLevel8.AddColor("BRICK_BEAM", new Color(195f / 255f, 241f / 255f, 1f, 0.14f));
		colorLevel8.AddColor("CHECKPOINT", new Color(110f / 255f, 221f / 255f, 249f / 255f, 1f));
		colorLevel8.AddColor("FRIEND_SCORES", new Color(110f / 255f, 221f / 255f, 249f / 255f, 1f));

		// Levels are added one at a time: LEVEL_0 to LEVEL_6 in order, then LEVEL_LOOP. Each one
		// is fully filled before it is added.
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel2);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel3);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel4);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel5);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel6);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel7);
		Singleton<ColorManager>.Instance.AddColorLevel(colorLevel8);
	}
}
