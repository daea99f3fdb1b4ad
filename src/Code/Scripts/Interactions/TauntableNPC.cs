/*
 * Neutral NPC that the player can provoke. Start binds its Enemy component to the containing room
 * and registers it with no room. Every 5 seconds, while neutral and within 20 of the player, it
 * shouts a random taunt. Interacting calls TurnHostile, which retags it as Enemy, re-registers it
 * with its room and gives it aggro on the interactor, but only while its room is active and the
 * interactor is within 15.
 */
using UnityEngine;
using NsMap;
using NsGear;
using NsGUI;


namespace NsMap
{
    public class TauntableNPC : InteractableObject
    {
        [SerializeField]
        private Timer sayTimer;
        public string talkText = "Attack";

        public ShopGUI shopGui;
        public Enemy ent;
        #region Functions
        void Start()
        {
            ent = GetComponent<Enemy>();
            ent.enemyVars.room = Room.RoomContainingPoint(pos);
            // Registered without a room at first; TurnHostile registers it with its room.
            Enemy.EnemyAdded(ent, null);
            sayTimer = new Timer(5f, Timer.enTimerType.repeating);
        }

        protected void Update()
        {
            // The tag check stops taunts once the NPC has been retagged.
            if (sayTimer.Check && tag == "Neutral" && RangeUtils.GetDist(pos, Player.inst.pos, true) < 20)
            {
                string[] sayings = {
                "What are ye staring at!?",
                "Want a beating?",
                "Ye think ye can take me on!?",
                "Hey you punk!"
                };

                FloatingText.NonDamageText(sayings[ERandom.RandInt(sayings.Length)], ent.pos, 20);
            }
        }
        public void TurnHostile(Entity filthyThief)
        {
            // If any condition fails, nothing happens and the tag stays Neutral, so the player can
            // try again.
            if (ent.enemyVars.room && ent.enemyVars.room.roomIsActive && RangeUtils.GetDist(ent.go, filthyThief.go, true) < 15)
            {

                ent.SetTag("Enemy");
                Enemy.EnemyAdded(ent, ent.enemyVars.room);
                AggroTools.GetAggro(ent, filthyThief);
                FloatingText.NonDamageText("That item is not for sale. You shall pay for it with your life.", ent.pos, 36);
            }
        }
        #region Interaction
        public override void Interact(Entity interactor)
        {
            TurnHostile(interactor);
        }
        public override bool CanBeInteractedWith => tag == "Neutral";
        /// <summary>
        /// Falls back to "random passerby" when no Enemy component is set.
        /// </summary>
        public override string interactText => $"{pressInteractHotkeyText}{talkText} {(ent ? ent.entityName : "random passerby")}";
        #endregion
        #endregion
    }
}
