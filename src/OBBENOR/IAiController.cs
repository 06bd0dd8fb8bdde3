namespace OBBENOR
{
    // AI 控制器，一般来说，一组AI设置为一种初始化的状态属性
    // 多种状态属性分别实例化控制器，然后再灌入AI
    public abstract class IAiController
    {
        /// <summary>
        /// 设置文件读取器
        /// </summary>
        /// <param name="pFileReader">文件读取器</param>
        public abstract void SetFileReader(IFileReader pFileReader);

        /// <summary>
        /// 注册动作
        /// </summary>
        /// <param name="pActionBase">动作</param>
        /// <returns>是否注册成功</returns>
        public abstract bool RegisterAction(CActionBase pActionBase);

        /// <summary>
        /// 注册条件
        /// </summary>
        /// <param name="pConditionBase">条件</param>
        /// <returns>是否注册成功</returns>
        public abstract bool RegisterCondition(CConditionBase pConditionBase);

        /// <summary>
        /// 反初始化
        /// </summary>
        public abstract void UnInit();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="strAiListFileName">Ai列表文件名，并不支持多文件一起加载，但支持import功能</param>
        /// <param name="pTimerMgr">计时器管理器</param>
        /// <param name="pLuaCallBack">Lua回掉</param>
        /// <param name="pAiCallBack">Ai回调</param>
        public abstract bool Init(string strAiListFileName,
            CTimerMgr pTimerMgr, ILuaCallBack pLuaCallBack, IAiCallBack pAiCallBack);

        /// <summary>
        /// 创建一个Ai，灌入AI
        /// </summary>
        /// <param name="rstrAiName">Ai的名字</param>
        /// <param name="pAiUnit">Ai实际指向的单位</param>
        /// <returns>Ai的执行ID</returns>
        public abstract uint CreateAi(string rstrAiName, IAiUnit pAiUnit);

        /// <summary>
        /// 删除AI
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool RemoveAi(uint dwID);

        /// <summary>
        /// AI观察某个变量
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="rstrVaribaleName">变量名</param>
        /// <returns>处理结果</returns>
        public abstract bool AddWatchVariable(uint dwID, string rstrVaribaleName);

        /// <summary>
        /// AI去掉观察某个状态
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="rstrVaribaleName">变量名</param>
        /// <returns>处理结果</returns>
        public abstract bool RemoveWatchVariable(uint dwID, string rstrVaribaleName);

        /// <summary>
        /// AI观察变量
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="rstrVaribaleName">变量名</param>
        /// <param name="rdValue">变量值</param>
        /// <returns>处理结果</returns>
        public abstract bool WatchVariable(uint dwID, string rstrVaribaleName, out double rdValue);

        /// <summary>
        /// AI修改变量
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="rstrVaribaleName">变量名</param>
        /// <param name="dValue">变量的新值</param>
        /// <returns>处理结果</returns>
        public abstract bool ModifyVariable(uint dwID, string rstrVaribaleName, double dValue);

        /// <summary>
        /// 打印Ai观察到的变量
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool PrintWatchVariable(uint dwID);

        /// <summary>
        /// 在执行代码块中故置断点
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="dwLineNum">行数</param>
        /// <returns>处理结果</returns>
        public abstract bool AddBreakPointStatement(uint dwID, uint dwLineNum);

        /// <summary>
        /// 在执行代码块中去掉断点
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="dwLineNum">行数</param>
        /// <returns>处理结果</returns>
        public abstract bool RemoveBreakPointStatement(uint dwID, uint dwLineNum);

        /// <summary>
        /// 清除代码执行块中所有断点
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool ClearBreakPointStatement(uint dwID);

        /// <summary>
        /// 暂停AI执行过程
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool Pause(uint dwID);

        /// <summary>
        /// 重新恢复AI的执行过程
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool Resume(uint dwID);

        /// <summary>
        /// 开始AI的执行过程
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool Start(uint dwID);

        /// <summary>
        /// 停止AI的执行过程
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <returns>处理结果</returns>
        public abstract bool Stop(uint dwID);

        /// <summary>
        /// 设置是否Debug
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="bIsDebug">是不是Debug</param>
        public abstract void SetIsDebug(uint dwID, bool bIsDebug);

        /// <summary>
        /// 触发一个事件
        /// </summary>
        /// <param name="dwID">Ai的ID</param>
        /// <param name="rstrEvent">事件名</param>
        /// <returns>处理结果</returns>
        public abstract bool FireEvent(uint dwID, string rstrEvent);
    }
}
