/*
 * Turns a JSON string into a ResponseData, checks its body code and logs the data it carries.
 * DeserializeResponse returns null on a JsonException instead of throwing. ProcessResponseData
 * treats code 0 as success and passes Body.Data to HandleData, which skips null or {} and
 * otherwise hands the token to ProcessValidData. HandleData<T> first converts the token to T and
 * logs conversion failures. All output goes through Log.Net, and WebSocketTools keeps no state.
 */
using PrivoVel.Common;
using PrivoVel.Common.Helper;
using System;
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal class WebSocketData
{
    public int cmd;
    public string token;
}

public class WebSocketTools
{
    public static ResponseData DeserializeResponse(string jsonMessage)
    {
        try
        {
            // 使用泛型反序列化，保持原始JSON数据
            return JsonConvert.DeserializeObject<ResponseData>(jsonMessage);
        }
        catch (JsonException ex)
        {
            Log.Net.Error("Failed to deserialize response: " + ex.Message);
            // Null tells the caller that parsing failed.
            return null;
        }
    }
    // 处理已接收的数据
    public static void ProcessResponseData(ResponseData responseData)
    {
        // Any nonzero code, such as 1, counts as failure, and only Msg is logged.
        if (responseData.Body.Code == 0)
        {
            Log.Net.Info("Request succeeded");
            // 继续处理数据
            HandleData(responseData.Body.Data);
        }
        else
        {
            Log.Net.Error("Request failed: " + responseData.Body.Msg);
        }
    }

    // 动态检查并处理任何类型的数据
    public static void HandleData(JToken data)
    {
        // 检查是否为JObject类型且没有子属性
        if (data == null || (data.Type == JTokenType.Object && !data.HasValues))
        {
            // A missing data field (null) or an object with no properties, such as {}, counts as
            // empty and is not passed to ProcessValidData.
            Log.Net.Info("Data is empty");
            return;
        }

        // 继续处理非空的情况
        Log.Net.Info($"Received data: {data}");
        // An empty array [] or an empty string still gets here, since the emptiness check applies
        // only to objects.
        ProcessValidData(data);
    }

    public static void HandleData<T>(JToken data)
    {
        if (data != null)
        {
            try
            {
                // Conversion errors of type JsonException are caught below; any other exception
                // type propagates to the caller.
                var parsedData = data.ToObject<T>();
                Log.Net.Info($"Parsed data: {JsonConvert.SerializeObject(parsedData)}");
                ProcessValidData(parsedData);
            }
            catch (JsonException jex)
            {
                Log.Net.Error($"Failed to parse data to type {typeof(T)}: {jex.Message}");
            }
        }
        else
        {
            Log.Net.Warning("Data is null, cannot parse.");
        }
    }

    public static void ProcessValidData<T>(T parsedData)
    {
        if (parsedData != null)
        {
            Log.Net.Info($"Successfully processed data: {parsedData}");
        }
        else
        {
            Log.Net.Warning("Parsed data is null, cannot process.");
        }
    }

}
