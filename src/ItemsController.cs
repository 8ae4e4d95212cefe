using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item ownership kept in memory and saved as one JSON string. Every change rewrites the whole
/// string.
/// </summary>
public static class ItemsController  {
    //contienen los arrays de cada item
    private static List<int> loadedCards;
    private static List<int> loadedTables;
    private static List<int> loadedBackgrounds;

    //guardan el ultimo item seleccionado
    public static int CardSelected;
    public static int TableSelected;
    public static int BackgroundSelected;

    /* Carga el json con el listado de items limpio o con las cantidades obtenidas con anterioridad en caso de haber
     * comenzado el juego, luego enviará a guardar el paquete de items */
    public static void LoadItems()
    {
        loadedCards = new List<int>();
        loadedTables = new List<int>();
        loadedBackgrounds = new List<int>();

        // First run is detected by an empty saved string. That branch builds 85 card slots and 17
        // table and 17 background slots, all set to 0.
        if (PlayerPrefsData.GetLoadItems() != string.Empty)
        {
            Items items = JsonUtility.FromJson<Items>(PlayerPrefsData.GetLoadItems());
            loadedCards = items.cardsFound;
            loadedTables = items.tablesBought;
            loadedBackgrounds = items.backgroundsBought;
        }
        else
        {
            Items items = new Items();
            items.cardsFound = new List<int>(85);
            for (int i = 0; i < 85; i++)
            {
                items.cardsFound.Add(0);
            }

            items.tablesBought = new List<int>(17);
            for (int i = 0; i < 17; i++)
            {
                items.tablesBought.Add(0);
            }

            items.backgroundsBought = new List<int>(17);
            for (int i = 0; i < 17; i++)
            {
                items.backgroundsBought.Add(0);
            }

            loadedCards = items.cardsFound;
            loadedTables = items.tablesBought;
            loadedBackgrounds = items.backgroundsBought;
            string json = JsonUtility.ToJson(items);
            PlayerPrefsData.SaveLoadItems(json);
            // First-run grant: 100 coins, 100 copies of card 0, table 0, background 0, and
            // matching default selections.
            CoinsController.AddCoin(100);
            SetCard(0, 100);
            AddTable(0);
            AddBackground(0);
            PlayerPrefsData.SaveBottleData(0, "classic_01", 0,0);
            PlayerPrefsData.SaveTable("mesa_01");
            PlayerPrefsData.SaveBackground("fondo_01");
        }
    }

    //agrega cartas a la cantidad total de cartas en posición dada
    public static void AddCards(int index, int cards)
    {
        // Must be called after LoadItems. The index must already exist, because the lists never
        // grow.
        loadedCards[index] += cards;
        Save();
    }

    //establece cartas al cantidad total de cartas en posición dada
    public static void SetCard(int index, int cards)
    {
        loadedCards[index] = cards; 
        Save();
    }

    //agrega item a los comprados
    public static void AddTable(int index)
    {
        loadedTables[index] = 1;
        Save();
    }

    public static int GetTable(int index)
    {
        return loadedTables[index];
    }

    //agrega item a los comprados
    public static void AddBackground(int index)
    {
        loadedBackgrounds[index] = 1;
        Save();
    }

    public static int GetBackground(int index)
    {
        return loadedBackgrounds[index];
    }

    public static int GetCards(int index)
    {
        return loadedCards[index];
    }

    //guarda los cambios
    private static void Save()
    {
        Items it = new Items();
        it.cardsFound = loadedCards;
        it.tablesBought = loadedTables;
        it.backgroundsBought = loadedBackgrounds;
        string json = JsonUtility.ToJson(it);
        // Writes the same key that PlayerPrefsData.GetLoadItems reads.
        PlayerPrefs.SetString("loadItems", json);
    }
}

[System.Serializable]
public class Items
{
    [SerializeField]
    public List<int> cardsFound;
    [SerializeField]
    public List<int> tablesBought;
    [SerializeField]
    public List<int> backgroundsBought;
}
