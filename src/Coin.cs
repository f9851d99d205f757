/*
 * A tappable coin image. ActiveCoin shows it with the sprite for its type. A tap while the game is
 * running adds the coin's value to the stocked money and refreshes the bank label. CompleteMove
 * hides the coin at its start position and notifies the game manager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Coin : MonoBehaviour
{
	public int id;
	public Data.eCoinType type;
	private Image image;
	public Vector3 init_pos;
	public void Init () {
		// Parses the name from the tenth character on as a 1-based number, so a suffix of 3 gives
		// id 2.
		id = int.Parse(gameObject.name.Substring(9)) - 1;
		image = GetComponent<Image>();
		init_pos = transform.position;
	}
	
	public void ActiveCoin (Data.eCoinType t) {
		type = t;
		image.raycastTarget = true;
		image.sprite = Manager.gm.coin_sprite[(int)type];
		image.color = new Color (1,1,1,1);
		var anim = GetComponent<Animation>();
		anim.Play("CoinCreate");
	}
	public void InActiveCoin () {
		image.raycastTarget = false;
		image.color = new Color (1,1,1,0);
	}

	public void OnTouchCoin () {
		if(Manager.running == true && image.raycastTarget == true) {
			// Clearing raycastTarget first makes a second tap on the same coin ignored.
			image.raycastTarget = false;
			Manager.sound.CoinSound();
			GameManager.manager.data.AddStocMoney(type);
			Manager.bank.StocMoneyTextUpdata();
			var anim = GetComponent<Animation>();
			anim.Play("TapCoin");
		}
	}

	void DoCoinMove () {
		Vector3[] cps = {GameManager.manager.data.pig_pos};
		// A one-point path flies the coin to pig_pos in half a second while it shrinks, then calls
		// CompleteMove.
		transform.DOPath(cps, 0.5f, PathType.CatmullRom, PathMode.Full3D)
		         .SetEase(Ease.OutQuad)
		         .OnComplete(CompleteMove) ;
		transform.DOScale(new Vector3(0.5f, 0.5f, 0), 0.5f);
	}

	public void CompleteMove () {
		transform.position = init_pos;// 元の位置に戻してから非表示に
		InActiveCoin ();
		Manager.gm.FinishCoinNortify(this);
	}
}
