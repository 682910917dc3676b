/*
 * Holds one castle tier's display text, gem cost and the bonus it adds.
 */
using UnityEngine;

public class CastleUpgrade : GameMaster
{
    public string castleUpgradeName;
    public string castleUpgradeDesc;
    public double castleUpgradeCost;
    public BonusType bonusType;
    public float bonusValue;
}
