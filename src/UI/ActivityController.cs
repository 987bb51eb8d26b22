/*
 * Drives one row of the activity list. It restores the row's progress from PlayerPrefs, highlights
 * itself when its id matches a shared selection, and, when selected, rebuilds a shared detail
 * panel found by tag. Other code reports progress through VerifyActivityRequirement. That method
 * reloads the saved counters, updates the ones used by children of the reported type, marks
 * children whose target is met, and saves everything back. Two key families are used: reached
 * flags keyed by ActivityData.id plus child index, and counters keyed by ActivityId plus a
 * requirement type name. ActivityData and ReachConditionActivities must be assigned before Start,
 * since Start reads both.
 */
using System.Text.RegularExpressions;
using UnityEngine;

namespace UI
{
    public class ActivityController : MonoBehaviour
    {
        /// <summary>
        /// 档次信息
        /// </summary>
        [HideInInspector]
        public ActivityData ActivityData;
        /// <summary>
        /// Activity的_id信息
        /// </summary>
        [HideInInspector]
        public string ActivityId;
        /// <summary>
        /// Child结构体下的canshow数据，数据为了是否达到领取目标
        /// </summary>
        [HideInInspector]
        public bool[] ReachConditionActivities;

        /// <summary>
        /// Detail panel shared by every row. It is looked up in Start, so it stays null until Start
        /// has run, and OnEnable checks for that.
        /// </summary>
        [HideInInspector]
        public ChildActivityController childActivityController;
        /// <summary>
        /// 我们的成就数据
        /// </summary>
        [HideInInspector]
        public ActivityRequirement Requirements;
        /// <summary>
        /// 点击显示子信息
        /// </summary>
        public ButtonShowMessage ButtonMessage;

        /// <summary>
        /// Static, so a single value is shared by all rows. Start copies the center's selection
        /// into it, OnClick overwrites it with the clicked row's id, and every row's Update
        /// compares its own id against it.
        /// </summary>
        public static string selectedActivityId = string.Empty;

        /// <summary>
        /// Order matters here: the panel is looked up and the saved data loaded before
        /// UpdateChildActivity, because that method writes into the panel and reads Requirements
        /// and ReachConditionActivities.
        /// </summary>
        void Start()
        {
            // FindGameObjectWithTag returns null when no active object carries the tag, and this
            // line then throws. GetComponent looks only at that tagged object itself, so the
            // ChildActivityController component must sit on it rather than on a child.
            childActivityController = GameObject.FindGameObjectWithTag("ChildActivityController").GetComponent<ChildActivityController>();
            // 进入场景时，读取保存的成就进度数据！
            LoadActivityDatas();

            // Only the row the center already has selected fills the detail panel, so opening the
            // list shows that activity's details without a click. Rows that are not selected leave
            // the panel untouched here.
            if (ActivityCenterController.instance.SelectedActivityId == ActivityData.id)
            {
                UpdateChildActivity();
            }

            // 使对应的附属面板关闭
            ButtonMessage.SelectedBG.SetActive(false);
            // Every row writes the same center value here, so all rows agree on which one is
            // highlighted. Next frame, Update turns SelectedBG back on for the matching row,
            // overriding the line above.
            selectedActivityId = ActivityCenterController.instance.SelectedActivityId;
        }

        /// <summary>
        /// Unity calls OnEnable before the first Start, while the panel reference is still null, so
        /// the guard skips that first call. On later re-enables it scrolls the detail panel back to
        /// the top and asks its UITable to lay out again.
        /// </summary>
        private void OnEnable()
        {
            if (childActivityController != null)
            {
                // GetComponentInChildren searches the panel object and its children and returns
                // the first match. If the panel has no UITable or no UIScrollBar, the call returns
                // null and the line throws.
                childActivityController.GetComponentInChildren<UITable>().repositionNow = true;
                childActivityController.GetComponentInChildren<UIScrollBar>().value = 0f;
            }
        }

        /// <summary>
        /// This runs every frame and sets both backgrounds from selectedActivityId, so the highlight follows a
        /// selection made by another row without that row telling this one. The "New" marker is
        /// hidden again every frame.
        /// </summary>
        void Update()
        {
            // Exactly one of BG and SelectedBG is active after each frame, and this string
            // comparison chooses which.
            if (ActivityData.id.Equals(selectedActivityId))
            {
                ButtonMessage.BG.SetActive(false);
                ButtonMessage.SelectedBG.SetActive(true);
            }
            else
            {
                ButtonMessage.BG.SetActive(true);
                ButtonMessage.SelectedBG.SetActive(false);
            }

            ButtonMessage.New.SetActive(false);
        }

        /// <summary>
        /// NGUI sends OnClick to the object whose collider was clicked. Clicking the row that is
        /// already selected does nothing: no sound plays, and the detail panel is not rebuilt,
        /// which would otherwise destroy and recreate every child entry.
        /// </summary>
        void OnClick()
        {
            if (ActivityCenterController.instance.SelectedActivityId != ActivityData.id)
            {
                SoundManager.instance.PlayButtonClickEffect();
                // Both copies of the selection are updated. The center's SelectedActivityId is
                // what Start and the check above read, and the static copy is what every row's
                // Update reads.
                ActivityCenterController.instance.SelectedActivityId = ActivityData.id;
                ButtonMessage.New.SetActive(false);
                selectedActivityId = ActivityData.id;
                UpdateChildActivity();
            }
        }

        /// <summary>
        /// 读取成就存档数据
        /// </summary>
        public void LoadActivityDatas()
        {
            // A fresh ActivityRequirement replaces the old one on each load, so counters changed
            // in memory but not saved are dropped. Any key not yet stored reads as 0.
            Requirements = new ActivityRequirement();
            // The flags array is not created here: it must already exist, and its length decides
            // how many flags are read. The key joins the prefix, ActivityData.id and the index, so
            // id "7" and index 2 give "ReachConditionActivities72". A missing key reads as false.
            for (int i = 0; i < ReachConditionActivities.Length; i++)
            {
                ReachConditionActivities[i] = CommonUtil.GetDataBool("ReachConditionActivities" + ActivityData.id + i, false);
            }
            // Counters are keyed by ActivityId, not ActivityData.id, followed by the enum member
            // name that ToString returns, so the LevelStars key is "Activity" + ActivityId +
            // "LevelStars". Each read here has a matching write in SaveActivityDatas, and a new
            // counter needs both, using the same enum member.
            Requirements.UnlockLevel = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.UnlockLevel.ToString(), 0);
            Requirements.LevelStars = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.LevelStars.ToString(), 0);
            Requirements.LevelPlayCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.LevelPlayCount.ToString(), 0);
            Requirements.TotalPlayTime = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.TotalPlayTime.ToString(), 0);
            Requirements.TotalGetGolds = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.TotalGetGolds.ToString(), 0);
            Requirements.CompetitionPlayCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.CompetitionPlayCount.ToString(), 0);
            Requirements.CompetitionRank = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.CompetitionRank.ToString(), 0);
            Requirements.PassLevel = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.PassLevel.ToString(), 0);
            Requirements.FinishComptition = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.FinishComptition.ToString(), 0);
            Requirements.UseMotor = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.UseMotor.ToString(), 0);
            Requirements.FinishMissionCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.FinishMissionCount.ToString(), 0);
            Requirements.TotalUseDiamonds = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.TotalUseDiamonds.ToString(), 0);
            Requirements.OnceUseDiamonds = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.OnceUseDiamonds.ToString(), 0);
            Requirements.TotalSpendMoney = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.TotalSpendMoney.ToString(), 0);
            Requirements.NewPlayer = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.NewPlayer.ToString(), 0);
            Requirements.FirstLogin = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.FirstLogin.ToString(), 0);
            Requirements.UnlockMotor = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.UnlockMotor.ToString(), 0);
            Requirements.UnlockMotorCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.UnlockMotorCount.ToString(), 0);
            Requirements.BuyMissileCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyMissileCount.ToString(), 0);
            Requirements.BuyStartSprintCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyStartSprintCount.ToString(), 0);
            Requirements.BuyReserveDoubleCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyReserveDoubleCount.ToString(), 0);
            Requirements.BuyShieldCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyShieldCount.ToString(), 0);
            Requirements.BuyRevivalSprintCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyRevivalSprintCount.ToString(), 0);
            Requirements.BuyPerformanceCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyPerformanceCount.ToString(), 0);
            Requirements.BuyWeaponCactusCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponCactusCount.ToString(), 0);
            Requirements.BuyWeaponChainCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponChainCount.ToString(), 0);
            Requirements.BuyWeaponBatCount = PlayerPrefs.GetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponBatCount.ToString(), 0);
        }

        /// <summary>
        /// 将数据保存到本地
        /// </summary>
        public void SaveActivityDatas()
        {
            // Writes every counter under the same keys LoadActivityDatas reads, whether or not it
            // changed.
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.UnlockLevel.ToString(), Requirements.UnlockLevel);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.LevelStars.ToString(), Requirements.LevelStars);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.LevelPlayCount.ToString(), Requirements.LevelPlayCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.TotalPlayTime.ToString(), Requirements.TotalPlayTime);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.TotalGetGolds.ToString(), Requirements.TotalGetGolds);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.CompetitionPlayCount.ToString(), Requirements.CompetitionPlayCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.CompetitionRank.ToString(), Requirements.CompetitionRank);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.PassLevel.ToString(), Requirements.PassLevel);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.FinishComptition.ToString(), Requirements.FinishComptition);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.UseMotor.ToString(), Requirements.UseMotor);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.FinishMissionCount.ToString(), Requirements.FinishMissionCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.TotalUseDiamonds.ToString(), Requirements.TotalUseDiamonds);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.OnceUseDiamonds.ToString(), Requirements.OnceUseDiamonds);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.TotalSpendMoney.ToString(), Requirements.TotalSpendMoney);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.NewPlayer.ToString(), Requirements.NewPlayer);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.FirstLogin.ToString(), Requirements.FirstLogin);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.UnlockMotor.ToString(), Requirements.UnlockMotor);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.UnlockMotorCount.ToString(), Requirements.UnlockMotorCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyMissileCount.ToString(), Requirements.BuyMissileCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyStartSprintCount.ToString(), Requirements.BuyStartSprintCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyReserveDoubleCount.ToString(), Requirements.BuyReserveDoubleCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyShieldCount.ToString(), Requirements.BuyShieldCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyRevivalSprintCount.ToString(), Requirements.BuyRevivalSprintCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyPerformanceCount.ToString(), Requirements.BuyPerformanceCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponCactusCount.ToString(), Requirements.BuyWeaponCactusCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponChainCount.ToString(), Requirements.BuyWeaponChainCount);
            PlayerPrefs.SetInt("Activity" + ActivityId + ActivityRequirementType.BuyWeaponBatCount.ToString(), Requirements.BuyWeaponBatCount);
            // PlayerPrefs.Save writes the values to disk now instead of waiting for the
            // application to quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 更新右侧详细页面
        /// </summary>
        public void UpdateChildActivity()
        {
            // 显示日期转换
            childActivityController.ActivityDurationTime.text = UIInfo.GetTime(ActivityData.start_time).Year + "." + UIInfo.GetTime(ActivityData.start_time).Month + "." + UIInfo.GetTime(ActivityData.start_time).Day + "--"
                + UIInfo.GetTime(ActivityData.finish_time).Year + "." + UIInfo.GetTime(ActivityData.finish_time).Month + "." + UIInfo.GetTime(ActivityData.finish_time).Day;

            // Rebuilds the shared detail panel for this activity. The old child entries are
            // destroyed, then one ChildActivityShowMessages prefab is added for each
            // ActivityData.child entry, with requirement text, progress, button label and reward
            // icons. It reads Requirements and ReachConditionActivities as they are in memory, so
            // LoadActivityDatas must have run first.
            childActivityController.ActivityDescription.text = ActivityData.contents;

            // GameObject.Destroy removes the children only at the end of the frame. The old
            // entries therefore still sit in the grid while the new ones are added, and the
            // repositionNow requests let the UITable lay everything out later rather than right
            // now.
            foreach (Transform child in childActivityController.ChildActivityGrid.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
            childActivityController.GetComponentInChildren<UIScrollBar>().value = 0f;
            childActivityController.GetComponentInChildren<UITable>().repositionNow = true;

            // The array is replaced, not cleared, so it has one slot per child. An activity with
            // no children leaves only the date and description filled.
            childActivityController.ChildShowMessages = new ChildActivityShowMessages[ActivityData.child.Length];
            for (int i = 0; i < ActivityData.child.Length; i++)
            {
                // UI显示子图标奖励部分
                ArrangedAward[] arrangedAwards = ArrangeAward(ActivityData.child[i].award);

                // Loads the ChildActivityShowMessages prefab from a Resources folder and parents a
                // copy under the grid with NGUITools.AddChild.
                childActivityController.ChildShowMessages[i] = NGUITools.AddChild(childActivityController.ChildActivityGrid, Resources.Load("ChildActivityShowMessages") as GameObject).GetComponent<ChildActivityShowMessages>();
                // Requirement text is the UIInfo label for the type, a space, then the raw counts
                // string from the data.
                childActivityController.ChildShowMessages[i].ChildRequirement.text = UIInfo.GetActivityRequirementById(ActivityData.child[i].type) + " " + ActivityData.child[i].counts;

                // GetFinishCount returns -1 for types whose progress is not shown, and the
                // progress label is blanked for those. Example: type "2" with LevelPlayCount 3 and
                // counts "5" shows "3/5".
                if (GetFinishCount(ActivityData.child[i].type) >= 0)
                {
                    childActivityController.ChildShowMessages[i].FinishProgress.text = GetFinishCount(ActivityData.child[i].type) + "/" + ActivityData.child[i].counts;
                }
                else
                {
                    childActivityController.ChildShowMessages[i].FinishProgress.text = string.Empty;
                }

                // Flags are indexed by child position, so ReachConditionActivities must be at
                // least as long as ActivityData.child, or this throws IndexOutOfRangeException.
                // The button text reflects the flag as it was loaded or last set.
                if (ReachConditionActivities[i])
                {
                    childActivityController.ChildShowMessages[i].ButtonShowLabel.text = "领取";
                }
                else
                {
                    childActivityController.ChildShowMessages[i].ButtonShowLabel.text = "未达到";
                }

                // Each entry gets one reward widget per parsed award item, parented under that
                // entry's own reward grid.
                childActivityController.ChildShowMessages[i].childRewards = new ChildActivityReward[arrangedAwards.Length];
                for (int j = 0; j < arrangedAwards.Length; j++)
                {
                    // The ChildActivityReward prefab is loaded from Resources again for every
                    // reward. The icon takes whatever sprite name UIInfo returned for the item id.
                    childActivityController.ChildShowMessages[i].childRewards[j] = NGUITools.AddChild(childActivityController.ChildShowMessages[i].ChildRewardGrid, Resources.Load("ChildActivityReward") as GameObject).GetComponent<ChildActivityReward>();
                    childActivityController.ChildShowMessages[i].childRewards[j].Icon.spriteName = arrangedAwards[j].Icon;
                    childActivityController.ChildShowMessages[i].childRewards[j].Label.text = arrangedAwards[j].Label;
                    // Rewards are placed along x, 120 units apart: the first at 0, the third at
                    // 240.
                    childActivityController.ChildShowMessages[i].childRewards[j].gameObject.transform.SetLocalPositionX(j * 120);
                }
            }
            // Repeated after the rebuild so the new entries are laid out and the view starts at
            // the top. repositionNow only sets a flag that the UITable acts on in its own update.
            childActivityController.GetComponentInChildren<UIScrollBar>().value = 0f;
            childActivityController.GetComponentInChildren<UITable>().repositionNow = true;
        }

        /// <summary>
        /// 切分奖励的item和其对于的数量
        /// </summary>
        /// <param name="award">item1/111,item2/222,item3/333...</param>
        /// <returns></returns>
        private ArrangedAward[] ArrangeAward(string award)
        {
            // Splits the award string on commas, then splits each item on "/" into an icon name
            // looked up by UIInfo and a label prefixed with "X". Example: "a/100,b/5" yields two
            // entries labelled "X100" and "X5". Every item needs a "/", since itemAndCount[1]
            // throws IndexOutOfRangeException otherwise. That includes the single empty item that
            // an empty award string splits into.
            string[] items = Regex.Split(award, @",", RegexOptions.IgnoreCase);
            // One output entry per comma-separated item, in the same order.
            ArrangedAward[] arrange = new ArrangedAward[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                arrange[i] = new ArrangedAward();
                // Any text after a second "/" in an item is ignored, because only the first two
                // parts are read.
                string[] itemAndCount = Regex.Split(items[i], @"/", RegexOptions.IgnoreCase);
                arrange[i].Icon = UIInfo.GetAwardIconById(itemAndCount[0]);
                arrange[i].Label = "X" + itemAndCount[1];
            }
            return arrange;
        }

        /// <summary>
        /// 验证活动奖励条件（验证成就）
        /// </summary>
        /// <param name="awardType"></param>
        public void VerifyActivityRequirement(string awardType, int count)
        {
            // Starts from the saved values, not the ones in memory, and also reloads the reached
            // flags. SaveActivityDatas at the end writes the result back, so callers pass only the
            // type and the amount.
            LoadActivityDatas();
            // Every child whose type string equals awardType is handled. The switch then selects
            // which counter that child uses.
            for (int i = 0; i < ActivityData.child.Length; i++)
            {
                if (awardType.Equals(ActivityData.child[i].type))
                {
                    // Two update styles are used. Types 0, 1, 6, 7, 8, 9, 12, 14, 15 and 16
                    // overwrite their counter with count and are met only when it equals the
                    // parsed target exactly. The other types add count and are met once the total
                    // reaches the target. Example: with counts "5", a saved LevelPlayCount of 3
                    // and count 2, the total becomes 5 and type 2 is met. For type 0 with counts
                    // "10", a count of 11 does not meet it.
                    switch (ActivityData.child[i].type)
                    {
                        case "0":
                            Requirements.UnlockLevel = count;
                            // int.Parse throws FormatException if the child's counts is not an
                            // integer. Nothing is saved in that case, because the exception leaves
                            // the method before SaveActivityDatas.
                            if (Requirements.UnlockLevel == int.Parse(ActivityData.child[i].counts))
                            {
                                // The flag is set in memory and persisted at once. No branch here
                                // sets it back to false, so a met child stays met even after a
                                // later overwrite moves the counter away from the target.
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "1":
                            Requirements.LevelStars = count;
                            if (Requirements.LevelStars == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "2":
                            Requirements.LevelPlayCount += count;
                            if (Requirements.LevelPlayCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "3":
                            Requirements.TotalPlayTime += count;
                            if (Requirements.TotalPlayTime >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "4":
                            Requirements.TotalGetGolds += count;
                            if (Requirements.TotalGetGolds >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "5":
                            Requirements.CompetitionPlayCount += count;
                            if (Requirements.CompetitionPlayCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "6":
                            // Rank is stored as the latest reported value, not the best one, so a
                            // later different rank replaces it; a flag already set stays set.
                            Requirements.CompetitionRank = count;
                            if (Requirements.CompetitionRank == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "7":
                            Requirements.PassLevel = count;
                            if (Requirements.PassLevel == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "8":
                            Requirements.FinishComptition = count;
                            if (Requirements.FinishComptition == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "9":
                            Requirements.UseMotor = count; // 是否在使用某坦克 参考 motoring
                            if (Requirements.UseMotor == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "10":
                            Requirements.FinishMissionCount += count;
                            if (Requirements.FinishMissionCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "11":
                            Requirements.TotalUseDiamonds += count;
                            if (Requirements.TotalUseDiamonds >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "12":
                            // Only a single report of exactly the target amount meets this type; a
                            // larger single amount does not.
                            Requirements.OnceUseDiamonds = count;
                            if (Requirements.OnceUseDiamonds == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "13":
                            Requirements.TotalSpendMoney += count;
                            if (Requirements.TotalSpendMoney >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "14":
                            Requirements.NewPlayer = count;
                            if (Requirements.NewPlayer == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "15":
                            Requirements.FirstLogin = count;
                            if (Requirements.FirstLogin == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "16":
                            Requirements.UnlockMotor = count;
                            if (Requirements.UnlockMotor == int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "17":
                            // Unlike type 16, which stores one value, type 17 adds count to a
                            // running total.
                            Requirements.UnlockMotorCount += count;
                            if (Requirements.UnlockMotorCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "18":
                            Requirements.BuyMissileCount += count;
                            if (Requirements.BuyMissileCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "19":
                            Requirements.BuyStartSprintCount += count;
                            if (Requirements.BuyStartSprintCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "20":
                            Requirements.BuyReserveDoubleCount += count;
                            if (Requirements.BuyReserveDoubleCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "21":
                            Requirements.BuyShieldCount += count;
                            if (Requirements.BuyShieldCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "22":
                            Requirements.BuyRevivalSprintCount += count;
                            if (Requirements.BuyRevivalSprintCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "23":
                            Requirements.BuyPerformanceCount += count;
                            if (Requirements.BuyPerformanceCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "24":
                            Requirements.BuyWeaponCactusCount += count;
                            if (Requirements.BuyWeaponCactusCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "25":
                            Requirements.BuyWeaponChainCount += count;
                            if (Requirements.BuyWeaponChainCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        case "26":
                            Requirements.BuyWeaponBatCount += count;
                            if (Requirements.BuyWeaponBatCount >= int.Parse(ActivityData.child[i].counts))
                            {
                                ReachConditionActivities[i] = true;
                                CommonUtil.SetDataBool("ReachConditionActivities" + ActivityData.id + i, true);
                            }
                            break;
                        // Types outside "0" to "26" change nothing, though the save below still
                        // runs.
                        default:
                            break;
                    }
                }
            }
            // Runs even when no child matched, rewriting every counter with its loaded value.
            SaveActivityDatas();
        }

        /// <summary>
        /// Maps a type string to the in-memory counter shown as progress, or to -1 when progress
        /// should not be shown. The -1 cases are types 0, 6, 7, 8, 9, 12, 14, 15 and 16, plus any
        /// unlisted string, which matches no case and keeps the initial value. Values come from
        /// Requirements, so they reflect the last LoadActivityDatas or VerifyActivityRequirement.
        /// </summary>
        private int GetFinishCount(string type)
        {
            // -1 means no progress display; the caller tests for it with >= 0.
            int count = -1;
            switch (type)
            {
                case "0":
                    count = -1;
                    break;
                case "1":
                    count = Requirements.LevelStars;
                    break;
                case "2":
                    count = Requirements.LevelPlayCount;
                    break;
                case "3":
                    count = Requirements.TotalPlayTime;
                    break;
                case "4":
                    count = Requirements.TotalGetGolds;
                    break;
                case "5":
                    count = Requirements.CompetitionPlayCount;
                    break;
                case "6":
                    count = -1;
                    break;
                case "7":
                    count = -1;
                    break;
                case "8":
                    count = -1;
                    break;
                case "9":
                    count = -1;
                    break;
                case "10":
                    count = Requirements.FinishMissionCount;
                    break;
                case "11":
                    count = Requirements.TotalUseDiamonds;
                    break;
                case "12":
                    count = -1;
                    break;
                case "13":
                    count = Requirements.TotalSpendMoney;
                    break;
                case "14":
                    count = -1;
                    break;
                case "15":
                    count = -1;
                    break;
                case "16":
                    count = -1;
                    break;
                case "17":
                    count = Requirements.UnlockMotorCount;
                    break;
                case "18":
                    count = Requirements.BuyMissileCount;
                    break;
                case "19":
                    count = Requirements.BuyStartSprintCount;
                    break;
                case "20":
                    count = Requirements.BuyReserveDoubleCount;
                    break;
                case "21":
                    count = Requirements.BuyShieldCount;
                    break;
                case "22":
                    count = Requirements.BuyRevivalSprintCount;
                    break;
                case "23":
                    count = Requirements.BuyPerformanceCount;
                    break;
                case "24":
                    count = Requirements.BuyWeaponCactusCount;
                    break;
                case "25":
                    count = Requirements.BuyWeaponChainCount;
                    break;
                case "26":
                    count = Requirements.BuyWeaponBatCount;
                    break;
            }
            return count;
        }
    }
}
