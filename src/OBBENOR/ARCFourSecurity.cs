/*
 * Implements the RC4 stream cipher: SetParameter runs the key schedule over a 256-byte
 * permutation, and the Update overloads XOR data in place with the keystream. The permutation and
 * both indexes persist across Update calls, so a stream split into chunks gives the same bytes as
 * one call, and a second instance keyed the same way turns the output back into the input.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    public class ARCFourSecurity : CSecurity
    {
        byte index1, index2;     // 交换函数中的两个变量
        byte[] perm = new byte[256];// 临时数组

        // 构造函数
        public ARCFourSecurity()
        {

        }

        // 拷贝构造函数
        public ARCFourSecurity(ARCFourSecurity rhs)
        {
            index1 = rhs.index1;
            index2 = rhs.index2;
            // Copies the permutation into this instance's own array, so the copy continues the
            // keystream from the same point independently of the source.
            rhs.perm.CopyTo(perm, 0);
        }

        public override void SetParameter(COctets param)
        {
            // An empty key leaves the permutation and indexes untouched.
            if (param.Size() <= 0)
            {
                return;
            }

            // 初始化
            byte[] key = param.Begin();
            uint key_len = param.Size();

            byte j = 0;          // 交换
            // 初始化数组
            for (uint i = 0; i < 256; ++i)
            {
                perm[i] = (byte)i;
            }

            // 在KEY的控制下交换数组
            // 因key中保证长度不为0，所以KEY[i % KEY.size()] 不会导致内存越界
            for (uint i = 0; i < 256; i++)
            {
                j += (byte)(perm[i] + key[i % key_len]); // 加KEY字符数进行交换；加密的关键部分, byte类型计算会自动处理进位溢出，即数值>255的情况

                //交换，也体现了指定KEY的重要性
                byte t = perm[i];
                perm[i] = perm[j];
                perm[j] = t;
            }

            // 交换置初
            index2 = index1 = 0;
        }

        public override void Update(byte[] pData, uint dwBeginIndex, uint dwLen)
        {
            if (pData == null)
            {
                return;
            }

            // A range that runs past the end of the array is ignored whole; no bytes change and
            // the keystream does not advance.
            if (dwBeginIndex + dwLen > pData.Length)
            {
                return;
            }

            uint newindex = 0;

            for (uint i = 0; i < dwLen; i++)
            {
                // The byte casts wrap both indexes at 256, so every perm lookup stays in range.
                index1 = (byte)((index1 + 1));
                byte a = perm[index1];  // 取第index个字
                index2 = (byte)((index2 + a));
                byte b = perm[index2];

                // 交换数值
                perm[index2] = a;
                perm[index1] = b;

                pData[dwBeginIndex + newindex] ^= perm[(byte)(a + b)];//经加密后生成同样长的密文
                ++newindex;
            }
        }

        public override void Update(byte[] pData, uint dwLen)
        {
            Update(pData, 0, dwLen);
        }

        public override COctets Update(ref COctets o)
        {
            // Empty input is returned as is without advancing the keystream.
            if (o.Size() <= 0)
            {
                return o;
            }

            Update(o.Begin(), o.Size());
            return o;
        }
    }
}
