/*
 * Maintains the savings-pot history in the save object. CheckSaveingPot creates the list and its
 * first entry when needed, then ResetHistory refreshes each entry's amount and end time from the
 * Makeup_2 config. CreatSaveingPotItem appends entries up to a limit of three, and
 * TestingClearTime rolls the latest entry's timer forward once it has expired. Config rows are
 * chosen by history position and clamped to the last row, so the config needs at least one row.
 */
using UnityEngine;
using GartaZa;
using System.Collections.Generic;

public class SaveingPotHelper
{
    public static void CheckSaveingPot() 
    {
        Debug.Log(SaveData.GetSaveObject());
        if (SaveData.GetSaveObject().saveingpot_history == null || SaveData.GetSaveObject().saveingpot_history.Count == 0) 
        {
            if (SaveData.GetSaveObject().saveingpot_history == null)
            {
                SaveData.GetSaveObject().saveingpot_history = new List<SaveingPotClass>();
            }
            CreatSaveingPotItem();
        }
        ResetHistory();
    }

    public static void CreatSaveingPotItem()
    {
        // With three or more entries nothing is added, but the save is still written.
        if (SaveData.GetSaveObject().saveingpot_history.Count >= 3) 
        {
            SaveData.SaveDataFunc();
            return;
        }
        int current_index = SaveData.GetSaveObject().saveingpot_history.Count;
        if (current_index >= ConfigSystem.GetConfig<Makeup_2>().Count)
        {
            current_index = ConfigSystem.GetConfig<Makeup_2>().Count - 1;
        };//保证不会超出最大数量
        Makeup_2 obj = ConfigSystem.GetConfig<Makeup_2>()[current_index];
        SaveingPotClass spItem = new SaveingPotClass();
        spItem.tableId = obj.id;
        // Ids are one-based positions, so the first entry gets id 1.
        spItem.id = SaveData.GetSaveObject().saveingpot_history.Count + 1;
        spItem.amountStr = string.Format("${0:N}", obj.item_need);
        spItem.amount = obj.item_need;
        spItem.orderID = GameHelper.GetRandomNum(8);
        spItem.SetStatus(SaveingPotTaskStatus.None);
        // Reset_time is multiplied by 3600 before being added to the current time; Reset_time 24
        // puts the end 86400 later.
        spItem.clear_time = GameHelper.GetNowTime() + obj.Reset_time * 3600;
        spItem.start_time = GameHelper.GetNowTime();
        SaveData.GetSaveObject().saveingpot_history.Add(spItem);
        SaveData.SaveDataFunc();
        Debug.Log("zengjaichenggong");
    }

    public static bool TestingClearTime() 
    {
        // Only the latest entry is checked, so the history must not be empty. An entry counts as
        // expired only while its needShowAni is true.
        if (SaveData.GetSaveObject().saveingpot_history[SaveData.GetSaveObject().saveingpot_history.Count - 1].clear_time < GameHelper.GetNowTime() && SaveData.GetSaveObject().saveingpot_history[SaveData.GetSaveObject().saveingpot_history.Count - 1].needShowAni)
        {//上次时间小于现在时间，完成并开
            Debug.Log("qinglisaveingpot");
            int current_index = Mathf.Min(SaveData.GetSaveObject().saveingpot_history.Count - 1, ConfigSystem.GetConfig<Makeup_2>().Count - 1);
            Makeup_2 obj = ConfigSystem.GetConfig<Makeup_2>()[current_index];
            SaveData.GetSaveObject().saveingpot_ch = 0;
            // The new end is one reset period from now, not from the old end. These changes are
            // not saved here.
            SaveData.GetSaveObject().saveingpot_history[SaveData.GetSaveObject().saveingpot_history.Count - 1].clear_time = GameHelper.GetNowTime() + obj.Reset_time * 3600;
            SaveData.GetSaveObject().saveingpot_history[SaveData.GetSaveObject().saveingpot_history.Count - 1].auto_show = false;//当过期之后需要将存钱罐变为不是第一次信息。
            return true;//说明上次的结束时间早于现在
        }
        return false;
    }

    public static void ResetHistory()
    {
        for (int i = 0; i < SaveData.GetSaveObject().saveingpot_history.Count; i++)
        {
            SaveingPotClass spItem = SaveData.GetSaveObject().saveingpot_history[i];
            // The config row is taken by history position; positions beyond the end of the config
            // reuse the last config row.
            Makeup_2 obj_11 = ConfigSystem.GetConfig<Makeup_2>()[Mathf.Min(i, ConfigSystem.GetConfig<Makeup_2>().Count - 1)];
            spItem.amount = obj_11.item_need;
            spItem.amountStr = string.Format("${0:N}", obj_11.item_need);
            // clear_time is only ever moved later. With start 1000 and Reset_time 1 the expected
            // end is 4600, so a stored 4000 becomes 4600, while a stored 4550 stays because it is
            // within 100.
            if (spItem.start_time + obj_11.Reset_time * 3600 - spItem.clear_time > 100) 
            {
                spItem.clear_time = spItem.start_time + obj_11.Reset_time * 3600;
            }
        }
        SaveData.SaveDataFunc();

    }

    public static string getChString(float cash) 
    {     
       
        // Formats the raw amount with a dollar sign and no exchange-rate conversion.
        return string.Format("${0:N}", cash); ;
    }
    public static string getChNumber(float cash)
    {
        // Unlike getChString, this applies the exchange-rate multiplier and adds no currency
        // symbol.
        cash = GameHelper.GetExchangeRateVo().Multi*cash;
        return string.Format("{0:N}", cash);
    }
}
