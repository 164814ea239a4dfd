using System.Collections.Generic;
using UnityEngine;
using Solleren.Eagle.Network;
using CharacterInfo = Solleren.Eagle.Network.CharacterInfo;

/// <summary>
/// Balloon that follows one avatar and shows its name and total parameter, with separate player and
/// other-player art.
/// </summary>
public class MainMenuBalloon : MonoBehaviour
{
	/// <summary>
	/// キャラクタへの追従対象とオブジェクト
	/// </summary>
	[SerializeField]
	FollowObject followObject = null;
	/// <summary>
	/// 名前ラベル
	/// </summary>
	[SerializeField]
	List<UILabel> nameLabels = null;
	/// <summary>
	/// 総合パラメータラベル
	/// </summary>
	[SerializeField]
	List<UILabel> paraLabels = null;
	/// <summary>
	/// 自分の風船・キャラクタの表
	/// </summary>
	[SerializeField]
	GameObject playerFront = null;
	/// <summary>
	/// 自分の風船・キャラクタの裏
	/// </summary>
	[SerializeField]
	GameObject playerBack = null;
	/// <summary>
	/// 他人の風船・キャラクタの表
	/// </summary>
	[SerializeField]
	GameObject otherFront = null;
	/// <summary>
	/// 他人の風船・キャラクタの裏
	/// </summary>
	[SerializeField]
	GameObject otherBack = null;

	bool isPlayer;

	/// <summary>
	/// 表表示・裏表示の切り替えの閾値
	/// </summary>
	private readonly float frontPositionZ = 1f;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="targetObject">追従するオブジェクト</param>
	/// <param name="uiCamera">uiCamera</param>
	/// <param name="targetCamera">追従するオブジェクトのカメラ</param>
	/// <param name="character">キャラクタ情報</param>
	/// <param name="equipment">装備情報</param>
	public void SetInfo( GameObject targetObject, Camera uiCamera, Camera targetCamera, CharacterInfo character, CharacterEquipmentInfo equipment )
	{
		followObject.target = targetObject.transform;
		followObject.uiCamera = uiCamera;
		followObject.targetCamera = targetCamera;
		// Compared against the logged-in character to choose the player or other-player art.
		isPlayer = WebAPIManager.GetInstance().CharacterInfo.Id == character.Id;
		// ラベルを更新
		SetNameLabel( character.Name );
		SetParaLabel( equipment );

		// The target is only set here, so this call and OnEnable are where the front or back art
		// is chosen.
		SetState();
	}

	/// <summary>
	/// 名前ラベル更新
	/// </summary>
	/// <param name="name">表示する名前</param>
	void SetNameLabel( string name )
	{
		foreach ( UILabel nameLabel in nameLabels )
		{
			nameLabel.text = name;
		}
	}

	/// <summary>
	/// 総合パラメータラベル更新
	/// </summary>
	/// <param name="equipment">装備情報</param>
	void SetParaLabel( CharacterEquipmentInfo equipment )
	{
		var calculator = new EquipmentAttributeCalculator();
		calculator.UpdateAttributes(equipment);
		int totalParam = calculator.TotalParam;
		foreach ( UILabel paraLabel in paraLabels )
		{
			paraLabel.text = totalParam.ToString();
		}
	}

	void OnEnable()
	{
		// Show re-enables balloons after the carousel has moved, so the side is recomputed on
		// every enable.
		SetState();
	}

	/// <summary>
	/// 表の表示・裏の表示の切り替えを行う
	/// </summary>
	public void SetState()
	{
		if ( followObject.target == null )
		{
			return;
		}
		// A target local z under 1 counts as front; at exactly 1 or above the back art is shown.
		bool front = ( followObject.target.localPosition.z < frontPositionZ );
		playerFront.SetActive( front && isPlayer );
		playerBack.SetActive( !front && isPlayer );
		otherFront.SetActive( front && !isPlayer );
		otherBack.SetActive( !front && !isPlayer );
	}

}
