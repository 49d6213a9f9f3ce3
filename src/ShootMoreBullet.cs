/*
 * Each time the object is enabled, shows how many more bullets must be fired to reach bulletNum,
 * or hides the text once that count is met.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ShootMoreBullet : MonoBehaviour {
  public int bulletNum;

  [Inject] Bullet bullet;
  Text text;

  void Awake () {
    text = GetComponent<Text> ();
  }

  void OnEnable () {
    // For example, bulletNum 10 with 7 already shot gives 3; zero or less hides the text.
    int neededBullet = bulletNum - bullet.GetTotalShootBullet ();
    if (0 < neededBullet) {
      text.text = "SHOOT " + neededBullet + " MORE BULLET";
      text.enabled = true;
    } else {
      text.enabled = false;
    }
  }
}
