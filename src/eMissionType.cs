/// <summary>
/// Goal of a MissionPack; MissionHandler checks each against the stat it names.
/// </summary>
public enum eMissionType
{
	Mission_Score,
	Mission_Overs,
	Mission_Perefect_OutCount,
	Mission_Score_In_BallCount,
	Mission_Six,
	Mission_Four,
	Mission_Six_Continually,
	Mission_Four_Continually,
	Mission_Score_OverAll,
	Mission_Over_OverAll,
	Mission_Six_OverAll,
	Mission_Four_OverAll,
	Mission_One,
	Mission_Two,
	Mission_Three,
	Mission_One_OverAll,
	Mission_Two_OverAll,
	Mission_Three_OverAll,
	Mission_OverFour,
	Mission_OverSix
}
