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
                continueButton.interactable = Singleton<GameC>.inst.gameStateAvailable;
                if (Singleton<GameC>.inst.gameStateAvailable) {
                    ToolTip tt = continueButton.GetComponent<ToolTip>();
                    GameState s = Singleton<GameC>.inst.gameState;
                    tt.tooltip = string.Format("Available save:\nChapter {0} - Part {1}\nCharacter: {2}\nDifficulty: {3}",
                        s.chapterIndex, s.levelIndex, Singleton<GameC>.inst.playerPrefabs[s.playerIndex].entityName, s.difficulty);
                }
            }
        }

        void Update() {
            timer += Time.deltaTime;
            if (timer > 5f) {
                timer -= 5f;
                if (settingsChanged) {
                    Singleton<SettingManager>.inst.SaveSettings();
                    settingsChanged = false;
                }
                if (continueButton) {
                    continueButton.interactable = Singleton<GameC>.inst.gameStateAvailable;
                }
            }
        }

        public void StartChapter(int chapterIndex) {
            Singleton<GameC>.inst.StartCampaignLevel(chapterIndex);
        }
        public void StartGameWithCharIndex(int characterIndex) {
            Singleton<GameC>.inst.playerPrefabIndex = characterIndex;
            Singleton<GameC>.inst.StartCampaignLevel(0);
            if (hardCoreToggle) {
                Singleton<GameC>.inst.hardCoreMode = hardCoreToggle.isOn;
            }
        }
        public void ContinueGame() {
            Singleton<GameC>.inst.ContinueGame();
        }
        public void SpecialButton() {
            Singleton<GameC>.inst.StartCampaignLevel(4, 3);
        }
        public void StartNamedLevel(string levelName) {
            SmallMenu.inst.ToggleOn(false);
            Singleton<GameC>.inst.ChangeLevel(levelName);
        }
        public void ChangeDifficulty(int value) {
            Singleton<SettingManager>.inst.SetDifficulty(value);
            settingsChanged = true;
        }

        public void ExitGame() {
            Application.Quit();
        }
    }
}
