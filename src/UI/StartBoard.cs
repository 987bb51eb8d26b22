/*
 * Chooses which garage action buttons are visible for the selected motor. OnEnable picks a layout
 * by menu type, and each layout first hides all eight buttons and then shows only its set. In the
 * garage, a hired motor gets the repeat-buy and start buttons. A locked lottery motor gets lottery
 * and upgrade, and any other locked motor gets buy and hire. An unlocked motor gets start plus
 * either the max-level or the upgrade button. The upgrade menu shows start plus max-level or
 * all-upgrade.
 */
using UnityEngine;

namespace UI
{
    public class StartBoard : MonoBehaviour
    {

        /// <summary>
        /// Assigned only in Init.
        /// </summary>
        public static StartBoard instance;

        #region   Garage购买
        //Garage购买按钮
        public GameObject goBuyMotorButton;
        //Garage首次购买后按钮
        public GameObject goOtherBuyMotorButton;
        //Garage雇佣按钮
        public GameObject goHireMotorButton;
        #endregion

        #region      MotorUpdate部分显示第一列表
        //Garage部分更新按钮
        public GameObject goUpdateButton;
        #endregion



        public GameObject goStartButton;

        #region      MotorUpdate部分显示第二列表
        //升级部分显示第二列表
        public GameObject goAllUpdateButton;
        #endregion

        #region      MotorUpdate最大级显示
        //全部升级完后Garage部分显示
        public GameObject goUpdateMaxButton;
        #endregion


        public GameObject goLotteryButton;



       

        public void Init()
        {
            instance = this;
        }

        void OnEnable()
        {
            // Any other menu type leaves the buttons as they were.
            switch (MenuRootController.instance.currentType())
            {
                case MenuType.GARAGE:
                    UpdateGarageBoard();
                    break;
                case MenuType.MOTOR_UPDATE:
                    UpdateMotorUpdateBoard();
                    break;
            }
        }

        /// <summary>
        /// Hiding everything first guarantees that only the buttons a layout turns on are visible.
        /// </summary>
        void SetAllDisabel()
        {
            goBuyMotorButton.SetActive(false);
            goOtherBuyMotorButton.SetActive(false);
            goHireMotorButton.SetActive(false);
            goUpdateButton.SetActive(false);
            goStartButton.SetActive(false);
            goAllUpdateButton.SetActive(false);
            goUpdateMaxButton.SetActive(false);

            goLotteryButton.SetActive(false);
        }


        public void UpdateGarageBoard()
        {
            SetAllDisabel();

            
            // Hired is checked before locked, so a hired motor gets the start layout even while it
            // is locked.
            if (GameData.motorDatas[MotorShowController.instance.SelectedMotor().motorIndex].isHired == true)
            {
                goOtherBuyMotorButton.SetActive(true);
                goStartButton.SetActive(true);
            }
            else if (GameData.motorDatas[MotorShowController.instance.SelectedMotor().motorIndex].isLock == true)
            {
                // A lottery-priced locked motor offers the lottery instead of buying or hiring.
                if (MotorShowController.instance.SelectedMotor().unLockCost.type == CostType.Lottery)
                {
                    goLotteryButton.SetActive(true);
                    goUpdateButton.SetActive(true);
                }
                else
                {
                    goBuyMotorButton.SetActive(true);
                    goHireMotorButton.SetActive(true);
                }
            }
            else
            {
                goStartButton.SetActive(true);

                // A fully upgraded motor swaps the upgrade button for the max-level one.
                if (MotorShowController.instance.SelectedMotor().isAllUpdate() == true)
                {
                    goUpdateMaxButton.SetActive(true);
                }
                else
                {
                    goUpdateButton.SetActive(true);
                }
            }

        }

        public void UpdateMotorUpdateBoard()
        {
            SetAllDisabel();

            goStartButton.SetActive(true);

            // The same full-upgrade check as the garage, but the upgrade menu shows the
            // all-upgrade button instead.
            if (MotorShowController.instance.SelectedMotor().isAllUpdate() == true)
            {
                goUpdateMaxButton.SetActive(true);
            }
            else
            {
                goAllUpdateButton.SetActive(true);
            }
        }

    }
}
