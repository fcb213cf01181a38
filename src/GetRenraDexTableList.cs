/*
 * Rebuilds a three-column grid of table entries whenever a table list is posted under
 * PLAY_ON_TABLE_LIST, and only while this object is enabled. Each entry's button joins its table
 * through GameController and saves the table's limits as JSON in PlayerPrefs.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using static JsonData.JsonUtils;
using UnityEngine;
using UnityEngine.UI;

public class GetRenraDexTableList : BaseScene
{
    public const string PLAY_ON_TABLE_LIST = "playontablelist";
    public GameObject Content;
    int rowCount;
    int columCount = 3;
    int itemCount;
    int ContentHeight;
    private List<GameObject> list = new List<GameObject>();
    public GameObject TableView;

    void OnEnable()
    {
        this.AddObserver(GetTableList, PLAY_ON_TABLE_LIST);

    }
    void OnDisable()
    {
        this.RemoveObserver(GetTableList, PLAY_ON_TABLE_LIST);
    }
    public void GetTableList(object sender, object args)
    {
        // Entries from the previous list are destroyed first, so a repeated post replaces the grid
        // instead of adding to it.
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject itemToDestroy = list[i];
                Destroy(itemToDestroy);
            }
            list.Clear();
        }
        // args must be a List<RenraDexTable>, or this cast throws.
        List<RenraDexTable> data = (List<RenraDexTable>)args;
        itemCount = data.Count;
        // Fewer than three items use one row and a fixed height of 720. Otherwise the row count
        // rounds up: 7 items give (7+2)/3 = 3 rows and a height of 80*3+10 = 250.
        if (itemCount < columCount)
        {
            rowCount = 1;
            ContentHeight = 720;
        }
        else
        {
            rowCount = (itemCount + columCount - 1) / columCount;
            ContentHeight = (80 * rowCount) + 10;
        }
        RectTransform rt = Content.GetComponent<RectTransform>();
        if (rt != null)
            rt.sizeDelta = new Vector2(0, ContentHeight);

        for (int i = 0; i < data.Count; i++)
        {
            GameObject go = Instantiate(TableView);
            go.transform.SetParent(gameObject.transform, false);
            SetTableData info = go.GetComponent<SetTableData>();
            // This is read before the Add below, so entries get 0, 1, 0, 1 and so on in creation
            // order.
            int index = this.list.Count % 2;
            info.SetDetailOfTable(data[i], index);
            AddListenerToButton(go, i, data[i]);
            list.Add(go);
        }
    }
    /// <summary>
    /// The position and table are captured as this method's parameters, so each listener keeps its
    /// own values and does not share the caller's loop variable.
    /// </summary>
    public void AddListenerToButton(GameObject obj, int possition, RenraDexTable Table)
    {
        obj.GetComponent<Button>().onClick.AddListener(
            delegate { OnClickedButton(possition, Table); return; });
    }
    private void OnClickedButton(int i, RenraDexTable Table)
    {
        Debug.Log("Clicked Button: " + i);
        AssemblyCSharp.GameType gt = GameController.Instance.TypeOfGame;
        AssemblyCSharp.GameType gameMode = GameType.NONE;
        // Only RENRADEX_TABLE_NORMAL is kept; every other current game type joins as HUKUM.
        if (gt == GameType.RENRADEX_TABLE_NORMAL)
        {
            gameMode = GameType.RENRADEX_TABLE_NORMAL;
        }
        else
        {
            gameMode = GameType.HUKUM;
        }
        
        GameController.Instance.JoinPrivateGame(gameMode, Table.TableName, Table.InitialBet, Table.MaxBet, Table.MaxPot, Table.Id, Table.GameType, false, PrivateGameMode.NONE);
        // The saved model renames two fields: InitialBet is stored as BootAmount and MaxBet as
        // MaxChal.
        TableModel tableData = new TableModel();
        tableData.TableId = Table.TableName;
        tableData.BootAmount = Table.InitialBet;
        tableData.MaxPot = Table.MaxPot;
        tableData.MaxChal = Table.MaxBet;
        JsonFx.Json.JsonWriter writer = new JsonFx.Json.JsonWriter();
        string json = writer.Write(tableData);
        PlayerPrefs.SetString("Playontabledata", json);


    }
}
public class TableModel
{
    public string TableId { get; set; }
    public string BootAmount { get; set; }
    public string MaxChal { get; set; }
    public string MaxPot { get; set; }
}
