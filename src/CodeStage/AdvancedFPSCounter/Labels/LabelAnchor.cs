/*
 * Four screen-corner anchors for counter labels, each stored as a byte.
 */
namespace CodeStage.AdvancedFPSCounter.Labels

{ 
public enum LabelAnchor : byte
{
	UpperLeft = 0,
	UpperRight = 1,
	LowerLeft = 2,
	LowerRight = 3
}


}
