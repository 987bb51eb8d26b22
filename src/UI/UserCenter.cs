/*
 * Components of the user center screen. The nickname confirm dialog shows the price from
 * NickNameOKButton's costInfo and, once the cost callback runs, asks that button to change the
 * name. Avatar items write the chosen icon ID straight into UserAllInfo.allInfo and re-check each
 * frame which one is selected. The OK button sends that ID with the diamond count through
 * Interface.ChangeIcon. UserCenterController fills its statistics on enable, and UserInfo mirrors
 * avatar, nickname and level every frame.
 */
using UnityEngine;

namespace UI{
    public class ChangeNicknameConfirmDialog : MonoBehaviour
    {
        
		public UILabel labCount;
		public UISprite sprIcon;
		
        // Use this for initialization
        void OnEnable(){
            NickNameOKButton.instance.costInfo.UpdateIcon(sprIcon);
			NickNameOKButton.instance.costInfo.UpdateLabel(labCount);
        }
        
		public void ChangeName(){
			
			// The dialog closes before the cost is charged; ChangeNickname runs later, from the
			// cost callback.
			DialogRootController.instance.CloseDialog();
			
			NickNameOKButton.instance.costInfo.Cost(gameObject, (isSuccess) =>
			{
				//update data success
				CostSuccess();
			});
		}
        
		public void CostSuccess(){
			NickNameOKButton.instance.ChangeNickname();
		}

    }

    public class EditUserPicture : MonoBehaviour
    {
		
		public GameObject goSelectedTag;
		public UISprite sprIcon;
		public int iconId = 0;
		
		void Start(){
			sprIcon.spriteName = "Icon_Head_" + iconId;
		}
		
		void OnEnable(){
			UpdateInfo();
		}
		
		void Update(){
			UpdateInfo();
		}
		
		void UpdateInfo(){
			// Runs every frame, so clicking one avatar clears the tag on all the others without
			// them being notified.
			goSelectedTag.SetActive(UserAllInfo.allInfo.iconID == iconId);
		}
		
		/// <summary>
		/// Only changes local data; nothing is sent until EditUserPictureOKButton is clicked.
		/// </summary>
		void OnClick(){
			UserAllInfo.allInfo.iconID = iconId;
		}

    }

    public class EditUserPictureOKButton : MonoBehaviour
    {
		
		void OnClick(){
            Interface.ChangeIcon(GameData.diamondCount, UserAllInfo.allInfo.iconID, null);
        }
    }

    public class UserCenterController : MonoBehaviour{
		
		public UILabel labCarCount;
		public UILabel labStarCount;
		public UILabel labMissionFinishedCount;
		public UILabel labAccountID;
		public UILabel labLevelFinishedPercent;
		
		public UISlider LevelFinishedPercentSlider;
		
		void OnEnable () {
			UpdateCompetitionProcess();
		}
		
		public void EditPicture(){
			DialogRootController.instance.ShowDialog(DialogType.EditUserPicture);
		}
		
		public void EditNickname(){
			DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
		}
		
		public void EnterOption(){
			MenuRootController.instance.ShowMenu(MenuType.OPTION);
		}

		
		public void ExitGame(){
			BillingManager.instance.ExitGame();
		}

		public void ShowLogout()
		{
			DialogRootController.instance.ShowDialog(DialogType.LogoutConfirmDialog);
		}
		
		public void Logout(){
			AccountLoginController.instance.Logout();
		}
		
		void UpdateCompetitionProcess(){
			UpdateCarCount();
			UpdateStarCount();
			UpdateLevelFinishPercent();
			UpdateMissionFinishedCount();
			UpdateAccountID();
		}
		
		/// <summary>
		/// Counts the motors in BackupMotors whose MotorData is unlocked, so each entry must carry
		/// a MotorData component.
		/// </summary>
		void UpdateCarCount(){
			int count = 0;
			foreach(GameObject motor in MotorShowController.instance.BackupMotors){
				if(!motor.GetComponent<MotorData>().isLock){
					count++;
				}
			}
			labCarCount.text = count.ToString();
		}
		
		void UpdateStarCount(){
			labStarCount.text = GameData.allStarCount.ToString();
		}
		
		/// <summary>
		/// Every level in every season adds to the total, and those with isNew false count as
		/// finished. For example, 12 of 40 gives a floored "30 %" and a slider value of 0.3.
		/// </summary>
		void UpdateLevelFinishPercent(){
			float total = 0f;
			float finish = 0f;
			foreach(SeasonSaveData season in GameData.seasonDatas){
				foreach(LevelSaveData level in season.levelDatas){
					total++;
					if(!level.isNew){
						finish++;
					}
				}
			}
			labLevelFinishedPercent.text = Mathf.FloorToInt(finish / total * 100f) + " %";
			LevelFinishedPercentSlider.value = finish / total;
		}
		
		/// <summary>
		/// Each mission adds its missionLevel, plus one more when its state is Done or Received;
		/// for example, level 2 and Done counts 3.
		/// </summary>
		void UpdateMissionFinishedCount(){
			int count = 0;
			foreach(MissionSaveData mission in GameData.missionDatas){
				count += mission.missionLevel;
				if(mission.state.Equals(MissionState.Done) || mission.state.Equals(MissionState.Received)){
					count++;
				}
			}
			labMissionFinishedCount.text = count.ToString();
		}
		
		void UpdateAccountID(){
			labAccountID.text = UserAllInfo.allInfo.username;
		}
	}

    public class UserInfo : MonoBehaviour
    {
		
		public UISprite Picture;
        public UILabel Nickname;
        public UILabel Level;
		
        // Use this for initialization
        void OnEnable(){
			UpdateInfo();
        }

        // Update is called once per frame
        void Update(){
			UpdateInfo();
        }
		
		void UpdateInfo(){
			Picture.spriteName = "Icon_Head_" + UserAllInfo.allInfo.iconID;
            Nickname.text = UserAllInfo.allInfo.nickname;
			// The level number comes from the user's exe value through UIInfo.GetUserLevelByExe.
			Level.text = "Lv." + UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe).ToString();
		}
    }

}
