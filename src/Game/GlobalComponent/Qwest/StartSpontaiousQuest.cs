/*
 * Picks a spontaneous quest branch and its rewards, and spawns the reward car. Start draws rewards
 * from the weapon and vehicle pools, then chooses a branch object. RandomiseTheRewards and the buy
 * check drop that branch when a buy node in it has no unbought reward left. ShopManager tells
 * which items are bought, and questCar holds the one car taken from PoolManager.
 */
using Game.Items;
using Game.Shop;
using Game.Vehicle;
using System;
using UnityEngine;

namespace Game.GlobalComponent.Qwest
{
    public class StartSpontaiousQuest : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; the Instance getter throws until then.
        /// </summary>
        private static StartSpontaiousQuest instance;
        public static StartSpontaiousQuest Instance
        {
            get
            {
                if (instance == null)
                {
                    throw new Exception("StartSpontaiousQuest is not initialized");
                }
                return instance;
            }
        }

        private int rand;
        public float probability;
        public float timeBeforQuestRun;
        private float timerTime;
        public float discountValue = 0.3f;

        public GameObject[] spontaneousQuestBranches;

        public GameItem[] bunchOfWeaponRewards;
        public GameItem[] bunchOfVehicleRewards;

        [HideInInspector]
        public GameObject spontaneousQuestBranche;

        [HideInInspector]
        public GameItem rewardItemCar;   
        [HideInInspector]
        public GameItem rewardItemWeapon;

        [HideInInspector]
        public GameObject questCar;      

        public GameObject timer;


        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            // This runs before a branch is chosen below, so unless one is already assigned, the
            // null-branch path draws both a weapon and a car.
            RandomiseTheRewards();
            int curTime = (int)Time.time;
            // Whole seconds since startup, modulo 2, pick branch 0 or 1: at 3.7 s, 3 % 2 gives
            // branch 1. The array needs at least two entries.
            int questType = curTime % 2;      
            spontaneousQuestBranche = spontaneousQuestBranches[questType];
            this.timerTime = this.timeBeforQuestRun;
            // A negative or NaN probability fails the >= 0 test and becomes 1; -0.5 turns into 1,
            // while 0.4 stays.
            this.probability = !(this.probability >= 0f) ? 1f : this.probability;

        }

         public void SummonCar(Vector3 position)
        {
            // Any car from an earlier call goes back to the pool first, so at most one quest car
            // exists.
            if(questCar != null)
            {
                PoolManager.Instance.ReturnToPool(questCar);
            }
            // Needs rewardItemCar set and resolving to a vehicle item; the pooled object comes
            // from that vehicle's prefab.
            GameItemVehicle gameItemVehicle = ItemsManager.Instance.GetItem(rewardItemCar.ID) as GameItemVehicle;
            var car = gameItemVehicle.VehiclePrefab.GetComponent<DrivableVehicle>();
            questCar = PoolManager.Instance.GetFromPool(car.gameObject);
            questCar.transform.position = position;
        }

        public void HideTheCar()
        {
            PoolManager.Instance.ReturnToPool(questCar);
            // Cleared so the next SummonCar does not return this object to the pool again.
            questCar = null;
        }

        private GameItem[] takeAGameItemArray(Transform[] gameItemsTransformArray)
        {
            var gameItemArray = new GameItem[gameItemsTransformArray.Length];
            int i = 0;
            foreach (Transform transform in gameItemsTransformArray)
            {
                // Entries keep input order; a transform without a GameItem leaves null in its
                // slot.
                gameItemArray[i] = transform.gameObject.GetComponent<GameItem>();
                i++;
            }
            return gameItemArray;
        }

        public void RandomiseTheRewards()
        {
           if(spontaneousQuestBranche == null)
            {
                rewardItemWeapon = takeRandomItemFromArray(bunchOfWeaponRewards);
                rewardItemCar = takeRandomItemFromArray(bunchOfVehicleRewards);
            }
           else
            {
                // Each buy node redraws the reward of its own kind, so with several nodes of one
                // kind the last draw wins; a draw that finds everything bought drops the branch.
                var arrayOfQuestNodeBuyItemComponents = spontaneousQuestBranche.GetComponentsInChildren(typeof(QuestNodeBuyItem));
                if (arrayOfQuestNodeBuyItemComponents != null)
                {
                    foreach (var itemComponent in arrayOfQuestNodeBuyItemComponents)
                    {
                        QuestNodeBuyItem questNodeBuyItem = (QuestNodeBuyItem)itemComponent;
                        if (questNodeBuyItem.BuyItemReward.rewardIsACarNotAWeapon)
                        {
                            rewardItemCar = takeRandomItemFromArray(bunchOfVehicleRewards);
                            if (rewardItemCar == null)
                            {
                                spontaneousQuestBranche = null;
                            }
                        }
                        else
                        {
                            rewardItemWeapon = takeRandomItemFromArray(bunchOfWeaponRewards);
                            if(rewardItemWeapon == null)
                            {
                                spontaneousQuestBranche = null;
                            }
                        }
                    }
                }

            }
        }

        public void DeactivateSpontatiousQuestInCaseIfItemIsBought()
        {
            // Needs a chosen branch. The branch is dropped if any buy node's reward slot of its
            // kind is empty.
            var arrayOfQuestNodeBuyItemComponents = spontaneousQuestBranche.GetComponentsInChildren(typeof(QuestNodeBuyItem));
            if (arrayOfQuestNodeBuyItemComponents != null)
            {
                foreach (var itemComponent in arrayOfQuestNodeBuyItemComponents)
                {
                    QuestNodeBuyItem questNodeBuyItem = (QuestNodeBuyItem)itemComponent;
                    if (questNodeBuyItem.BuyItemReward.rewardIsACarNotAWeapon && rewardItemCar == null)
                    {
                        spontaneousQuestBranche = null;
                    }
                    if (!questNodeBuyItem.BuyItemReward.rewardIsACarNotAWeapon && rewardItemWeapon == null)
                    {
                        spontaneousQuestBranche = null;
                    }
                }
            }
        }

        private GameItem takeRandomItemFromArray(GameItem[] arrayGameItems)
        {
            int randomIndex = UnityEngine.Random.Range(0, arrayGameItems.Length);
            GameItem gameItemRandom = arrayGameItems[randomIndex];
            // If the random pick is already bought, the first unbought item in array order is used
            // instead: with A, B, C and bought B drawn, an unbought A is returned. Null means all
            // are bought.
            if (ShopManager.Instance.BoughtAlredy(gameItemRandom))
            {
                foreach(GameItem aGameItem in arrayGameItems)
                {
                    if (!ShopManager.Instance.BoughtAlredy(aGameItem))
                    {
                        return aGameItem;
                    }
                }
                return null;
            }
            return gameItemRandom;
        }
    }
}
