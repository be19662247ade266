using UnityEngine;

/// <summary>
/// Hand types; None means the cards form no valid type.
/// </summary>
public enum CardsType
{
	None,			//无牌型
	JokerBoom,		//四王炸
	Boom,			//炸弹
	OnlyThree,		//三条
	ThreeAndOne,	//三带一
	ThreeAndTwo,	//三带二
	Straight,		//顺子
	DoubleStraight,	//双顺子
	TripleStraight,	//三顺子
	Double,			//对子
	Single			//单张
}
