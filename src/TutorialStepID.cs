using UnityEngine;

public enum TutorialStepID
{
	/// <summary>
	/// None is -1, below every real step. Steps are spaced by 100, leaving room for inserts such as
	/// 725 and 750.
	/// </summary>
	None = -1,
	CharacterCreate = 100,	// チュートリアルメンバー作成
	AreaSelect = 200,		// エリア選択
	HoleSelect = 300,		// ホール選択
	SingleGolfPlay = 400,	// はじめてのソロゴルフ
	Locker = 500,			// ロッカー解説
	Composition = 600,		// 編成解説
	Review = 700,			// レビュー依頼
	GuideToTheHole2 = 725,	// 案内状2通目
	GuideToTheHole3 = 750,	// 案内状3通目
	FreeGacha = 800,		// フリーガチャを引こう
	RareGacha = 900,		// レアガチャを引こう
	GolfPlayTips = 1000,	// ゴルフ豆知識
}
