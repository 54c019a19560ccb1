using UnityEngine;
using LitJson;

/// <summary>
/// GameProduct.cs
/// GameProduct类 储存发送给游戏服务器的信息
/// </summary>
public class GameProduct
{

    /// <summary>
    /// 新浪订单号
    /// </summary>
    public string orderId;

    /// <summary>
    /// 商品ID
    /// </summary>
    public string productId;

    /// <summary>
    /// 商品名称
    /// </summary>
    public string productName;

    /// <summary>
    /// 商品描述
    /// </summary>
    public string productDesc;

    /// <summary>
    /// 此价格与pt配合处理,对应表格里的价格
    /// </summary>
    public long amount;

    // 扩展信息:用于支付成功后cp自定义处理。扩展信息必须3、0、、0、5102、0
    public string pt;

    // appleID:苹果商品的AppleID，要从苹果官方获取
    public string appleID;

    // 构造函数
    public GameProduct(string orderId, string productId, string productName,
       string productDesc, long amount, string pt, string appleID = null)
    {
        this.orderId = orderId;
        this.productId = productId;
        this.productName = productName;
        this.productDesc = productDesc;
        this.amount = amount;
        this.pt = pt;
        this.appleID = appleID;
    }



    // 转化成Json字符串
    public string ToString()
    {
        // JsonMapper serializes the public fields, and each call also logs the result.
        string info = JsonMapper.ToJson(this);
        Debug.Log("==============" + info);
        return info;
    }
}
