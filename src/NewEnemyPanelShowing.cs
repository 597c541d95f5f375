/*
 * Fills a panel's image and text views from an enemy's sprite, object name and stats when Show is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewEnemyPanelShowing : MonoBehaviour {

	
	[Header("New enemy information views")]
	public Image ImageEnemySprite;
	public Text TextViewAboutEnemy;
	public Text TextViewEnemyHealth;
	public Text TextViewEnemyAttack;
	public Text TextViewEnemySpeed;
	public Text TextViewEnemyMoney;
	public Text TextViewEnemyArmor;


	public void Show(Enemy enemy)
	{
		ImageEnemySprite.sprite = enemy.gameObject.GetComponent<SpriteRenderer>().sprite;
		TextViewAboutEnemy.text = enemy.gameObject.name;
		TextViewEnemyHealth.text = @"Health:" + enemy.Health;
		TextViewEnemyAttack.text = @"Damage:" + enemy.Damage;
		// ConstantDownSpeed is negated and scaled by 100, so a downward speed of -0.02 is shown as
		// Speed:2.
		TextViewEnemySpeed.text = "Speed:" + (-enemy.ConstantDownSpeed * 100f);
		TextViewEnemyMoney.text = "Money:" + enemy.Money;
		TextViewEnemyArmor.text = "Armor:" + enemy.Armor;
	}
}
