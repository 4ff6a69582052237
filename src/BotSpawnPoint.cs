/*
 * Spawns bot prefabs at this point on a timer. It picks a bot set by the player's level and a
 * prefab from that set by weighted chance. Start turns each set's chances into cumulative
 * thresholds, which CreateBot later searches with a random roll. Each Update adds to a countdown;
 * when the countdown passes the active set's timer, a percent roll and the day/night check in
 * CanSpawn decide whether CreateBot runs. CreateBot also needs a free slot under the scene-wide
 * count, the player inside a distance band, and no bot of this point within 8 units.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotSpawnPoint: MonoBehaviour
{
    /// <summary>
    /// One bot set, used while the player's level lies in minPlayerLevel..maxPlayerLevel inclusive.
    /// Its distances, interval, spawn percent and scene cap drive Update and CreateBot.
    /// </summary>
    [System.Serializable] private class BotList
    {
        [Header("Списки префабов ботов")]
        public List<Bot> bots;
        public int minPlayerLevel;
        [Header("Основные параметры")]
        public float maxInstanceDistance = 180;
        public float minInstanceDistance = 70;
        public float timer = 3;
        public int randomInstancePercent = 50;
        public int maxBotsInSpawnPoint = 4;
        public int maxBotsInScene = 10;
        public int maxPlayerLevel = 1;
    }

    /// <summary>
    /// A prefab with its weight. After Start, chance holds a cumulative threshold instead of the
    /// weight.
    /// </summary>
    [System.Serializable] private class Bot
    {
        public string name;
        public GameObject prefab;
        [Tooltip("Шанс появления этого бота. После старта это значение пересчитывается в зависимости от других ботов")]
        [SerializeField, Range(0, 100)] public int chance;
    }

    public DayTime dayTimeSpawn;
    [Header("Наборы ботов")]
    [SerializeField] private List<BotList> botLists;
    [Header("Список ботов текущей точки")]
    public List<GameObject> currentBots;
    /// <summary>
    /// Shared by every spawn point. Start on each point assigns it a fresh empty list, and
    /// CreateBot checks its Count against maxBotsInScene.
    /// </summary>
    public static List<GameObject> allBots;

    // текущие трансформы для сравнения позиций
    private Transform playerTransform, waterTransform;
    
    // таймер спавна от набора ботов
    private float spawnTimer;
    /// <summary>
    /// Interval the countdown must exceed; it is refreshed from the chosen set each time the
    /// countdown expires.
    /// </summary>
    private float lastTimer;

    private void Start()
    {
        // Removes the mesh so the point is not drawn during play.
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
        playerTransform = GameController.Instance.playerTransform;
        waterTransform = GameController.Instance.waterTransform;
        currentBots = new List<GameObject>();
        allBots = new List<GameObject>();

        if (botLists.Count == 0)
        {
            Debug.LogError("запили ботов мне на " + gameObject.name);
        }
        else
        {
            // Staggers the first spawn. The countdown starts in [-3, timer-3] and fires once it
            // exceeds timer, so with timer 3 the first attempt comes 3 to 6 seconds in.
            spawnTimer = UnityEngine.Random.Range(-3, botLists[0].timer - 3);
            lastTimer = botLists[0].timer;
        }

        // пересчитывает шансы каждого бота в зависимости от общего шанса
        foreach (var a in botLists) { RecalcBotChances(a.bots); }
    }

    /// <summary>
    /// Turns weights into running totals on a 0..100 scale, rounding each share up. For example,
    /// 50, 30, 20 become 50, 80, 100, and 1, 1, 1 become 34, 68, 102. It must run once per set,
    /// since a second run would treat the totals as weights.
    /// </summary>
    private void RecalcBotChances(List<Bot> bots)
    {
        // вычисляет сумму всех шансов
        var commonChance = 0;
        for (var i = 0; i < bots.Count; i++)
        {
            commonChance += bots[i].chance;
        }

        // преобразует шансы в диапазон от 0 до 100 в зависимости от общего шанса
        var previousTotal = 0;
        for (var i = 0; i < bots.Count; i++)
        {
            bots[i].chance = Mathf.CeilToInt(((float)bots[i].chance / commonChance) * 100) + previousTotal;
            previousTotal = bots[i].chance;
        }
    }

    private void Update()
    {
        spawnTimer += Time.deltaTime;
        // создание нового бота в точке спавна
        if (spawnTimer > lastTimer)
        {
            // Reset before the set lookup, so when no set matches the player's level, the point
            // waits another lastTimer seconds before retrying.
            spawnTimer = 0;
            var botlist = GetCurrentBotList();
            if (botlist == null) return;
            lastTimer = botlist.timer;

            // Integer roll in 0..99. With randomInstancePercent 50, the values 0..50 pass, which
            // is 51 out of 100.
            var randChance = UnityEngine.Random.Range(0, 100);
            if (randChance <= botlist.randomInstancePercent && CanSpawn())
            {
                CreateBot(botlist);
            }

        }
    }

    /// <summary>
    /// Day points spawn while DayNightSurvival time is at least 0.3, Night points while it is below
    /// 0.3, and any other DayTime value always spawns.
    /// </summary>
    bool CanSpawn()
    {
        if (dayTimeSpawn == DayTime.Day)
        {
            if (DayNightSurvival.Instance.time >= 0.3f)
            {
                return true;
            }
        }
        else if (dayTimeSpawn == DayTime.Night)
        {
            if (DayNightSurvival.Instance.time < 0.3f)
            {
                return true;
            }
        }
        else return true;

        return false;
    }

    /// <summary>
    /// Returns the first set whose inclusive level range holds the player's level, so list order
    /// decides overlaps; returns null when none matches.
    /// </summary>
    private BotList GetCurrentBotList()
    {
        var pd = GameController.Instance.playerData;
        for (int x = 0; x < botLists.Count; x++)
        {
            if (botLists[x].minPlayerLevel <= pd.playerLVL && pd.playerLVL <= botLists[x].maxPlayerLevel)
                return botLists[x];
        }

        return null;
    }

    private void CreateBot(BotList botlist)
    {
        var bots = botlist.bots;
        // The scene-wide cap counts every point's bots through the shared static list.
        if (allBots.Count < botlist.maxBotsInScene)
        {
            // Distance is strictly between the bounds, e.g. 70 < d < 180 with the defaults.
            var dist = Vector3.Distance(playerTransform.position, transform.position);
            // если расстояние соответсвует, то регистрируем ближний объект
            if (botlist.minInstanceDistance < dist && dist < botlist.maxInstanceDistance)
            {
                // убираем объекты нулл из списка
                var nearestBotDistance = 99999f;
                for (var i = 0; i < currentBots.Count; i++)
                {
                    if (currentBots[i] != null)
                    {
                        dist = Vector3.Distance(currentBots[i].transform.position, transform.position);
                        // nearestBotDistance holds the smallest distance from this point to any of
                        // its living bots; 0.001 skips bots standing exactly on the point.
                        if (0.001f < dist && dist < nearestBotDistance)
                        {
                            nearestBotDistance = dist;
                        }
                    }
                    else
                    {
                        // Destroyed bots compare equal to null in Unity; stepping i back keeps the
                        // next entry from being skipped.
                        currentBots.RemoveAt(i);
                        i--;
                    }
                }

                // не заспавнит нового бота, пока у игрока не появится 8 метров между ним и другими заспавненными компами
                if (nearestBotDistance > 8f)
                {
                    int botId;
                    // Float roll in 0..100. For example, with thresholds 50, 80, 100, a roll of
                    // 63.2 picks index 1.
                    float rand = UnityEngine.Random.Range(0, 100);
                    // спавним бота в зависимости от рандомных чисел
                    // А именно: находим первый шанс, который не меньше рандома
                    for (botId = 0; botId < bots.Count; botId++)
                    {
                        if (bots[botId].chance >= rand) break;
                    }
                    
                    GameObject bot;
                    // Spawns one unit above the point with a random whole-degree yaw from 0 to
                    // 358.
                    bot = Instantiate(bots[botId].prefab, transform.position + Vector3.up,
                            Quaternion.Euler(0, UnityEngine.Random.Range(0, 359), 0));
                    BotController botcont = bot.GetComponent<BotController>();

                    if (botcont)
                    {
                        // Bots with a BotController get a water height 2 units below the water
                        // surface.
                        botcont.WaterHeight = waterTransform.position.y - 2;
                    }

                    bot.transform.SetParent(transform);

                    // Tracked in both lists so that the per-point spacing check and the scene cap
                    // both see it.
                    currentBots.Add(bot);
                    allBots.Add(bot);
                }
            }
        }
    }

    /// <summary>
    /// Drops a bot from this point's list and from the shared list; a null argument does nothing.
    /// </summary>
    public void RemoveBot(GameObject bot)
    {
        if (bot != null)
        {
            currentBots.Remove(bot);
            allBots.Remove(bot);
        }
    }
}
