/*
 * Implements a binary min-heap of CMapNode search nodes ordered by Total, which is Cost plus
 * Remain; each CMapNode also carries grid coordinates and a preNode link. The heap is 1-based:
 * slot 0 holds a dummy node, so a node at i has its parent at i>>1 and its children at 2i and
 * 2i+1, and m_nSize counts slots including the dummy. Init must run before any other call to
 * create the list. Clear then resets the size without shrinking the list, so Insert reuses the old
 * slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
	public class CMapNode//记录临时访问的节点或返回结果的节点
	{
        private int m_nPosX;
        private int m_nPosY;
        private int m_nCost;
        private int m_nRemain;
        /// <summary>
        /// Node passed as p when this one was set; following these links walks back through the
        /// predecessors.
        /// </summary>
        public CMapNode preNode;

        public CMapNode(){}
        
        public CMapNode( int x, int y, int a, int b, CMapNode p )
		{
            m_nPosX		= x;
            m_nPosY		= y;
            m_nCost		= a;
            m_nRemain	= b;
            preNode		= p;
		}
		
        public void SetData( int x, int y, int a, int b, CMapNode p )
		{
            m_nPosX		= x;
            m_nPosY		= y;
            m_nCost		= a;
            m_nRemain	= b;
            preNode		= p;
		}

        public int Cost
		{
			set
			{
				m_nCost	= value;
			}
			get
			{
				return m_nCost;
			}
		}
		
        public int Remain
		{
			set
			{
				m_nRemain	= value;
			}
			get
			{
				return m_nRemain;
			}
		}
		
        public int Total
		{
			get
			{
				return m_nCost + m_nRemain;
			}
		}
		
        public int PosX
		{
			set
			{
				m_nPosX = value;
			}
			get
			{
				return m_nPosX;
			}
		}

        public int PosY
		{
			set
			{
				m_nPosY = value;
			}
			get
			{
				return m_nPosY;
			}
		}
		
		public bool LessOrEquals( object var )
		{
			// Equal Totals count as ordered, so MoveUp stops on a tie.
			return this.Total <= ((CMapNode)var).Total;
		}
	}
	
	//自己实现的加了重优化功能的队列
	public class CPriorityQueue
	{
        private List<CMapNode> m_oNode;
        private int m_nSize;
		public CPriorityQueue()
		{}
		
		public void Init()
		{
			m_nSize = 1;
            m_oNode = new List<CMapNode>();
            m_oNode.Add(new CMapNode());
		}
		
		public void Clear()
		{
			m_nSize = 1;
		}

        public void Insert(CMapNode node)
		{
			if( m_nSize >= m_oNode.Count )
				m_oNode.Add( node );
			else
				m_oNode[m_nSize] = node;
			m_nSize++;
			MoveUp(m_nSize-1);
		}
		
		public void ChangeValue(CMapNode node, int cost)//父节点可能会被修改
		{
			// IndexOf finds the node by reference with a linear scan. A lower cost bubbles up, an
			// equal or higher one sinks, and Remain is left unchanged.
			int index = m_oNode.IndexOf(node);
			bool change = false;
            
            if (cost < m_oNode[index].Cost)
                change = true;
			
            m_oNode[index].Cost = cost;
			if (change)
                MoveUp(index);
            else
                MoveDown(index);				
		}
		
		private void MoveUp(int index)
		{
			if (index == 1)
				return;
				
			// For example, index 5 has parent 2, and index 1 is the root.
			int iUpper = index >> 1;
			
            if (m_oNode[iUpper].LessOrEquals(m_oNode[index]))
				return;
			
			CMapNode t		= m_oNode[iUpper];
			m_oNode[iUpper]		= m_oNode[index];
			m_oNode[index]		= t;
			
			MoveUp(iUpper);
		}

		private void MoveDown(int index)
		{
			int i1 = index << 1;
			int i2 = i1 | 1;
			
			// With only a left child, the nodes swap when the child's Total is less than or equal
			// to the parent's. With two children, the parent swaps with the smaller one, and the
			// left wins ties.
			if (i1 >= m_nSize)
				return;
			
			if (i2 >= m_nSize)
			{
				if( m_oNode[i1].LessOrEquals(m_oNode[index]) )
				{
					CMapNode t	= m_oNode[i1];
					m_oNode[i1]		= m_oNode[index];
					m_oNode[index]		= t;
				}
				return;
			}
			
            bool b1 = m_oNode[index].LessOrEquals(m_oNode[i1]);
            bool b2 = m_oNode[index].LessOrEquals(m_oNode[i2]);
			
			if (b1 && b2)
				return;
			
			if( !b1 && b2 )
			{
				CMapNode t	= m_oNode[i1];
				m_oNode[i1]		= m_oNode[index];
				m_oNode[index]	= t;
				MoveDown(i1);
			}
			else if( b1 && !b2 )
			{
				CMapNode t	= m_oNode[i2];
				m_oNode[i2]		= m_oNode[index];
				m_oNode[index]	= t;
				MoveDown(i2);
			}
			else if( !b1 && !b2 )
			{
				if( m_oNode[i1].LessOrEquals(m_oNode[i2]) )
				{
					CMapNode t	= m_oNode[i1];
					m_oNode[i1]	= m_oNode[index];
					m_oNode[index]	= t;
					MoveDown(i1);
				}
				else
				{
					CMapNode t	= m_oNode[i2];
					m_oNode[i2]	= m_oNode[index];
					m_oNode[index]	= t;
					MoveDown(i2);
				}
			}
		}
		
		//普通堆取出最小
		public CMapNode Pop(bool del = true)
		{
			// Size 1 means only the dummy remains, so an empty heap returns null; with del false
			// the root is returned without removal.
			if( m_nSize == 1 )
				return null;
            CMapNode ret = m_oNode[1];
			if( !del )
				return ret;
			
			// The last node moves to the root and its old slot is nulled before it sinks.
			m_oNode[1]		= m_oNode[m_nSize-1];
			m_oNode[m_nSize-1]	= null;
			m_nSize--;
			if( m_nSize > 1 )
				MoveDown(1);
			return ret;
		}
		
		public int GetRealMin()
		{
			// A linear scan over the live nodes that returns 999999999 when the heap is empty.
			int min = 999999999;
			for( int i = 1; i < m_nSize; ++i )
			{
				if( m_oNode[i].Total < min )
					min = m_oNode[i].Total;
			}
			return min;
		}
		
		public bool Empty()
		{
			return m_nSize == 1;
		}
	}
}
