/*
 * Manages delayed, repeating recovery of one attribute on an IAttributes set. Init either arms a
 * one-shot start timer or starts recovery at once, and subscribes to attribute changes. The change
 * handler restarts or resumes the cycle when the value drops. Recover moves between the Wait,
 * Recovering and Full states: its first call from Wait or Full arms a repeating timer, and each
 * later tick adds recoverValue until the max, or for a negative value the min, is reached. UnInit
 * must be called to unsubscribe and kill the timer.
 */
using System;
using OBBENOR;
using GameCore;

// 该文件保存可恢复属性的实现
// 因为项目组需要在某个属性改变后，一定时间开始恢复，故实现该类
// 使用者需要自定义属性，且属性的恢复值可以为负数
// 当属性改变并计时时间后，调用恢复方法，此属性增加恢复值
// 调用结束后，看属性值满值没，如果没有，继续计时调用恢复方法
namespace core.unit
{
    public class RecoverableAttribute
    {
        // 状态枚举
        private enum State
        {
            Wait,       // 计时中（开始计时或恢复间隔）
            Recovering, // 恢复中
            Full        // 属性值以达满值
        }
        
        // 恢复计时对象
        private class RecoverTimer : CTimer
        {
            private RecoverableAttribute outer;

            public RecoverTimer(RecoverableAttribute outer)
            {
                this.outer = outer;
            }

            // 计时结束，执行恢复操作
            public override void OnTimer()
            {
                outer.Recover();
            }
        }

        private IAttributes attributes; // 属性集接口
        private EAttribute type;        // 目标属性类型
        private int startInterval;      // 开始恢复间隔
        private int recoverInterval;    // 恢复时间间隔
        private int recoverValue;       // 每次恢复量
        private GetLimitValue minValue; // 属性最小限定值
        private GetLimitValue maxValue; // 属性最大限定值
        private State currentState;     // 当前状态
        private bool recovering;        // 是否正在恢复中
        private RecoverTimer timer;     // 计时对象

        public RecoverableAttribute()
        {
        }

        /// <summary>
        /// Init picks one of three setups. A positive startInterval arms a single delayed start.
        /// Otherwise, a positive recoverInterval and a non-zero recoverValue start the repeating
        /// timer at once. With neither, it does not subscribe and nothing ever recovers. Init
        /// always returns true.
        /// </summary>
        public bool Init(
            IAttributes attr, 
            EAttribute type, 
            int startInterval, 
            int recoverInterval, 
            int recoverValue, 
            GetLimitValue minValue, 
            GetLimitValue maxValue)
        {
            attributes = attr;
            this.type = type;
            this.startInterval = startInterval;
            this.recoverInterval = recoverInterval;
            this.recoverValue = recoverValue;
            this.minValue = minValue;
            this.maxValue = maxValue;

            timer = new RecoverTimer(this);
            if (startInterval > 0)
            {
                attr.OnAttributeChanged += attr_OnAttributeChanged;
                attributes.Owner.Core.TimerMgr.SetTimer(
                    timer, 
                    "Start Recover Timer", 
                    (uint)startInterval, 
                    1, // 只调用一次
                    0);
            }
            else if(recoverInterval > 0 && recoverValue != 0)
            {
                // currentState is still its default Wait here, so this Recover call arms the
                // repeating timer instead of adding a value.
                attr.OnAttributeChanged += attr_OnAttributeChanged;
                Recover();
            }
            return true;
        }

        /// <summary>
        /// Resetting to Wait means a later event or start timer begins from a fresh delay, not
        /// mid-cycle.
        /// </summary>
        public void UnInit()
        {
            attributes.OnAttributeChanged -= attr_OnAttributeChanged;
            attributes.Owner.Core.TimerMgr.KillTimer(timer);
            currentState = State.Wait;
        }

        private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            if(e.Attribute != type) return;

            // This check runs before the recovering guard, so it also fires when a negative
            // recoverValue tick pushes the value to the min. Reaching the min always stops the
            // cycle and marks Full.
            if(e.NewValue == minValue())
            {
                // 属性降为0，结束恢复
                currentState = State.Full;
                attributes.Owner.Core.TimerMgr.KillTimer(timer);
            }
            else if (!recovering)
            {
                // Changes made by Recover itself skip this block, because recovering is true while
                // it writes the attribute. Without that guard, a recovery step would re-trigger
                // the start delay.
                switch(currentState)
                {
                    case State.Wait:
                        // 开始计时
                        attributes.Owner.Core.TimerMgr.SetTimer(
                            timer, 
                            "Start Recover Timer", 
                            (uint)startInterval, 
                            1, // 只调用一次
                            0);
                        break;

                    // Only a decrease matters in these states. With a start delay, the cycle is
                    // restarted from Wait. With no delay, a drop from Full calls Recover at once
                    // to re-arm the repeating timer. Increases, and drops while already Recovering
                    // with no delay, leave the running timer alone.
                    case State.Recovering:
                    case State.Full:
                        // 如果属性减少且开始恢复时间大于0，重新开始计时
                        if (e.NewValue < e.OldValue &&
                            startInterval > 0)
                        {
                            attributes.Owner.Core.TimerMgr.KillTimer(timer);
                            currentState = State.Wait;
                            attributes.Owner.Core.TimerMgr.SetTimer(
                                timer,
                                "Start Recover Timer",
                                (uint)startInterval,
                                1, // 只调用一次
                                0);
                        }
                        else if (e.NewValue < e.OldValue &&
                            currentState == State.Full)
                        {
                            Recover();
                        }
                        break;
                }
            }
        }

        private void Recover()
        {
            // This flag is raised before the attribute write below, so the change event that the
            // write raises is ignored by the handler.
            recovering = true;

            // For example, take startInterval 5, recoverInterval 2, recoverValue 10, max 100 and a
            // value of 80. After 5 time units the first call moves the state to Recovering and
            // arms the timer. The next two ticks give 90, then 100, which is at least 100, so the
            // timer is killed and the state becomes Full.
            switch(currentState)
            {
                case State.Wait:
                case State.Full:
                    attributes.Owner.Core.TimerMgr.SetTimer(
                        timer,
                        "Recover Timer",
                        (uint)recoverInterval,
                        UInt32.MaxValue, // 死循环
                        0);
                    currentState = State.Recovering;
                    break;

                case State.Recovering:
                    attributes[type] += recoverValue;
                    if ((attributes[type] >= maxValue() && recoverValue > 0) || 
                        (attributes[type] <= minValue() && recoverValue < 0))
                    {
                        // 恢复满值，结束恢复
                        attributes.Owner.Core.TimerMgr.KillTimer(timer);
                        currentState = State.Full;
                    }
                    break;
            }

            recovering = false;
        }
    }
}
