/*
 * Keeps purchase data in one lazily created shared instance. It holds a current purchase record,
 * which callers read through properties and replace whole with SetPurchase. It also holds a
 * first-in-first-out queue of records waiting to be polled. Callers enqueue records with
 * AddPolling, check PollingCount, then read the oldest with GetPolling or remove it with
 * DeletePolling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchaseManager
{
    /// <summary>
    /// A value type, so SetPurchase and the queue keep their own copies of the fields rather than
    /// references to the caller's struct.
    /// </summary>
    public struct Information
    {
        public int shopID;
        public string productID;
        public string developerPayload;
        public string purchaseToken;
        public string transactionID;
        public string payID;
    }

    private Information m_purchaseInformation;
    private static PurchaseManager m_instance = null;

    private Queue<Information> m_pollingInformation = new Queue<Information>();

    public PurchaseManager()
    {
    }

    public static PurchaseManager Instance
    {
        get 
        {
            if (m_instance == null)
            {
                m_instance = new PurchaseManager();
                // Clear runs only on first creation, so the shared instance starts from the
                // placeholder values instead of null strings.
                m_instance.Clear();
            }
            return m_instance;
        }
    }

    public int ShopID
    {
        get { return m_purchaseInformation.shopID; }
        set { m_purchaseInformation.shopID = value; }
    }
    public string ProductID
    {
        get { return m_purchaseInformation.productID; }
    }
    public string DeveloperPayload
    {
        get { return m_purchaseInformation.developerPayload; }
    }
    public string PurchaseToken
    {
        get { return m_purchaseInformation.purchaseToken; }
    }
    public string TransactionID
    {
        get { return m_purchaseInformation.transactionID; }
    }
    public string PayID
    {
        get { return m_purchaseInformation.payID; }
    }

    public int PollingCount
    {
        get { return m_pollingInformation.Count; }
    }

    public void SetPurchase(Information _information)
    {
        m_purchaseInformation = _information;
    }

    public void Clear()
    {
        m_purchaseInformation.shopID = 0;
        // Every string field is reset to the same "000" placeholder and shopID to 0.
        m_purchaseInformation.productID = "000";
        m_purchaseInformation.developerPayload = "000";
        m_purchaseInformation.purchaseToken = "000";
        m_purchaseInformation.transactionID = "000";
        m_purchaseInformation.payID = "000";
    }

    public void AddPolling(Information _information)
    {
        m_pollingInformation.Enqueue(_information);
    }

    public void ClearPolling()
    {
        m_pollingInformation.Clear();
    }

    /// <summary>
    /// Queue.Dequeue and Queue.Peek throw InvalidOperationException when the queue is empty, so
    /// check PollingCount before calling either.
    /// </summary>
    public Information DeletePolling()
    {
        return m_pollingInformation.Dequeue();
    }

    public Information GetPolling()
    {
        return m_pollingInformation.Peek();
    }
}
