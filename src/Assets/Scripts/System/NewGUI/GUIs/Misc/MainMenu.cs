/*
 * Backs the main menu's buttons: each public method starts a campaign level, continues a save,
 * loads a named level, changes difficulty or quits through GameC and SettingManager. Awake enables
 * the canvas and, when a continue button is set, enables it only if a saved game exists and puts
 * that save's chapter, part, character and difficulty in its tooltip. Update batches settings
 * writes, saving at most once every five seconds after a difficulty change, and refreshes the
 * continue button on the same tick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace NsGUI {
    public class MainMenu : MonoBehaviour {
        public Button continueButton;
        public Toggle hardCoreToggle;
        private bool settingsChanged = false;

        float timer = 0;
        private void Awake() {
            GetComponent<Canvas>().enabled = true;
            if (continueButton) {
                continueButton.interactable = GameC.inst.gameStateAvailable;
                if (GameC.inst.gameStateAvailable) {
                    ToolTip tt = continueButton.GetComponent<ToolTip>();
                    GameState s = GameC.inst.gameState;
                    tt.tooltip = string.Format("Available save:\nChapter {0} - Part {1}\nCharacter: {2}\nDifficulty: {3}",
                        s.chapterIndex, s.levelIndex, GameC.inst.playerPrefabs[s.playerIndex].entityName, s.difficulty);
                }
            }
        }

        void Update() {
            timer += Time.deltaTime;
            if (timer > 5f) {
                // Subtracting keeps leftover time so ticks stay five seconds apart.
                timer -= 5f;
                if (settingsChanged) {
                    SettingManager.inst.SaveSettings();
                    settingsChanged = false;
                }
                if (continueButton) {
                    continueButton.interactable = GameC.inst.gameStateAvailable;
                }
            }
        }

        public void StartChapter(int chapterIndex) {
            GameC.inst.StartCampaignLevel(chapterIndex);
        }
        public void StartGameWithCharIndex(int characterIndex) {
            GameC.inst.playerPrefabIndex = characterIndex;
            GameC.inst.StartCampaignLevel(0);
            // Hardcore is set after the level start call, and stays unchanged when no toggle is
            // assigned.
            if (hardCoreToggle) {
                GameC.inst.hardCoreMode = hardCoreToggle.isOn;
            }
        }
        public void ContinueGame() {
            GameC.inst.ContinueGame();
        }
        public void SpecialButton() {
            GameC.inst.StartCampaignLevel(4, 3);
        }
        public void StartNamedLevel(string levelName) {
            SmallMenu.inst.ToggleOn(false);
            GameC.inst.ChangeLevel(levelName);
        }
        public void ChangeDifficulty(int value) {
            SettingManager.inst.SetDifficulty(value);
            settingsChanged = true;
        }

        public void ExitGame() {
            Application.Quit();
        }
    }
}
