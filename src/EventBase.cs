/*
 * Plain event payloads. EventBase carries a name and an untyped value, and its name defaults to
 * the runtime type's full name; ChatEvent adds channel, content and sender fields.
 */
using UnityEngine;

public class EventBase
{
    // 事件的值
    public object eventValue;

    // 事件的名称
    public string sEventName;

	public EventBase() {
		// 获取事件的名称
		sEventName = this.GetType().FullName;
	}

    public EventBase(string eventName, object ev)
    {
        // 事件的值
        this.eventValue = ev;

        // 事件的名称
        this.sEventName = eventName;
    }
}

public class ChatEvent : EventBase
{
    // 事件的频道
    public int iChannel = 0;

    // 事件的内容
    public string sContent;

    // 事件发布者
    public string sName;
}
