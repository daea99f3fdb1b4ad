/*
 * World-space canvas bar that follows an enemy: Init must be called first to set the owner and
 * width, then each frame hides the canvas unless the enemy's room is active, places the bar 2.5
 * units above the enemy and updates health, absorb and fill colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarNewUI : MonoBehaviour {
    public Slider hpSlider;
    public Slider absorbSlider;
    public Image fill;

    private Enemy owner;
    private Color healthColor;
    private Canvas canv;
    public float scaleFactor = 1;

    public void Init(Enemy Owner) {
        healthColor = Color.black;
        owner = Owner;
        canv = GetComponent<Canvas>();

        float x = owner.health.max*0.7f + 4f;
        RectTransform rt = GetComponent<RectTransform>();
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, x);
    }
    
    void Update() {
        // Destroys its own GameObject once the enemy is gone or dead.
        if (!owner || !owner.alive) {
            Destroy(gameObject);
            return;
        }
        
        bool visible = owner && owner.alive && owner.tag == "Enemy" && owner.enemyVars.room
                    && owner.enemyVars.room.roomIsActive && !GameC.inst.defeated;
        canv.enabled = visible;
        if (visible) {

            var cameraPosition = Camera.main.transform.position;


            transform.position = owner.pos + Vector3.up * 2.5f;
            // Scale grows with camera distance so the bar keeps roughly the same screen size; at
            // 10 units it is 0.01 times scaleFactor.
            transform.localScale = Vector3.Distance(transform.position, cameraPosition) * 0.001f * scaleFactor * Vector3.one;

            float amnt = owner.health.AmountPercentage;
            hpSlider.value = amnt;
            healthColor.r = (1 - amnt) * 0.7f + 0.1f;
            healthColor.g = amnt * 0.6f + 0.2f;

            absorbSlider.value = owner.buffManager.absorbAmount*3f / owner.health.max;

            fill.color = healthColor;
        }
    }
}
