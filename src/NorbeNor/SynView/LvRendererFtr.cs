/*
 * Feature identifiers for a renderer, covering display, offset, size, scaling and tiling settings,
 * plus an info entry.
 */
namespace NorbeNor.SynView
{
	public enum LvRendererFtr : uint
	{
		/// <summary>
		/// Info has its own upper word; the settings count up from 0x04700000.
		/// </summary>
		Info = 0x0F700000,
		LvAutoTileCalculation = 0x0470000E,
		LvTileGap = 0x0470000D,
		LvRows = 0x0470000C,
		LvColumns = 0x0470000B,
		LvNumberOfTiles = 0x0470000A,
		LvCenterImage = 0x04700009,
		LvDisableScaleDown = 0x04700008,
		LvDisableScaleUp = 0x04700007,
		LvIgnoreAspectRatio = 0x04700006,
		LvHeight = 0x04700005,
		LvWidth = 0x04700004,
		LvOffsetY = 0x04700003,
		LvOffsetX = 0x04700002,
		LvRenderType = 0x04700001,
		LvAutoDisplay = 0x04700000,
	}
}
