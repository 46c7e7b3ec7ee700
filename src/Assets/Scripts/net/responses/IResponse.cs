using Assets.Scripts.tool;
namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// 响应服务端请求的消息接口
    /// </summary>
    public interface IResponse
    {

        /// <summary>
        /// 消息处理方法
        /// </summary>
        void handler(object meg);
    }
}
