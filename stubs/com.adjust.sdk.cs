// Stand-in for the Adjust SDK for Unity (com.adjust.sdk): trackEvent logs each event with its token,
// revenue and callback parameters (Debug.Log) instead of sending it; JSON/JSONNode (the SDK's bundled
// SimpleJSON) hand on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string eventToken;
        internal double? revenue;
        internal string currency;
        internal string transactionId;
        internal readonly List<string> callbackList = new List<string>();

        public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

        public void setRevenue(double amount, string currency) { revenue = amount; this.currency = currency; }
        public void setTransactionId(string transactionId) { this.transactionId = transactionId; }
        public void addCallbackParameter(string key, string value) { callbackList.Add(key + "=" + value); }
    }

    public static class Adjust
    {
        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (string.IsNullOrEmpty(adjustEvent.eventToken))
            {
                Debug.LogWarning("Adjust: event not tracked, missing event token");
                return;
            }
            Debug.Log("Adjust event " + adjustEvent.eventToken
                + (adjustEvent.revenue.HasValue ? " revenue " + adjustEvent.revenue + " " + adjustEvent.currency : "")
                + (adjustEvent.transactionId != null ? " transaction " + adjustEvent.transactionId : "")
                + (adjustEvent.callbackList.Count > 0 ? " params " + string.Join(" ", adjustEvent.callbackList) : ""));
        }
    }

    public static class JSON
    {
        /// <summary>Throws on text that is not JSON.</summary>
        public static JSONNode Parse(string aJSON) { return new JSONNode(JsonNode.Parse(aJSON)); }
    }

    /// <summary>A key missing at any depth gives a node whose string is null, so chained lookups never throw.</summary>
    public class JSONNode
    {
        readonly JsonNode node;
        internal JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode(node is JsonObject o && o.TryGetPropertyValue(aKey, out var v) ? v : null); }
        }

        public static implicit operator string(JSONNode d)
        {
            var n = d?.node;
            return n is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : n?.ToJsonString();
        }
    }
}
