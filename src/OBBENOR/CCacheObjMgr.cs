/*
 * Pools objects of type T. GetObj hands out a free object and, when none is free, makes one with
 * the delegate given to Init. Release puts an object back at the end of the free list. Every
 * object created stays in an all-objects list. When Init asks for multithreading, a lock guards
 * both lists. Init must run before GetObj.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    public class CCacheObjMgr<T>
    {
        private CThreadLock m_pThreadLock = null;

        private bool m_bInit = false;

        private CreateCacheObj m_oCreateCacheObj = null;

        private LinkedList<T> m_oVecAllObj = new LinkedList<T>();

        private LinkedList<T> m_oVecFreeObj = new LinkedList<T>();

        public CCacheObjMgr()
        {
            m_pThreadLock = null;
            m_bInit = false;
        }

        public bool Init(bool bMultiThreading, CreateCacheObj oCreateCacheObj)
        {
            // Re-initialising empties both lists, so objects handed out earlier are no longer
            // tracked.
            UnInit();

            if (bMultiThreading)
            {
                m_pThreadLock = new CThreadLock();
            }

            m_oCreateCacheObj = oCreateCacheObj;

            m_bInit = true;
            return true;
        }

        public void UnInit()
        {
            m_oVecAllObj.Clear();
            m_oVecFreeObj.Clear();

            m_pThreadLock = null;
            m_bInit = false;
        }


        public T GetObj()
        {

            if (m_pThreadLock != null)
            {
                m_pThreadLock.Lock();
            }
            if (m_oVecFreeObj.Count == 0)
            {
                T pObj = (T)m_oCreateCacheObj();
                m_oVecAllObj.AddLast(pObj);
                m_oVecFreeObj.AddLast(pObj);
            }

            // Objects leave the free list from the front and return at the back, so the
            // longest-idle object is reused first.
            T t = m_oVecFreeObj.First.Value;
            m_oVecFreeObj.RemoveFirst();
            if (m_pThreadLock != null)
            {
                m_pThreadLock.UnLock();
            }

            return t;
        }

        public void Release(T pObj)
        {
            if (pObj == null)
            {
                return;
            }

            if (m_pThreadLock != null)
            {
                m_pThreadLock.Lock();
            }

            // Nothing checks that pObj came from this pool or is not already free. Releasing it
            // twice lets two GetObj calls return the same object.
            m_oVecFreeObj.AddLast(pObj);

            if (m_pThreadLock != null)
            {
                m_pThreadLock.UnLock();
            }
        }
    }
}
