using System;
using System.Collections.Generic;
using GameCore;

namespace core.unit
{
    /// <summary>
    /// Splits an attribute value into segments by a sorted list of fence values, e.g. fences 0,
    /// 100, 200 and value 150 give segment 2.
    /// </summary>
    public class SegmentalAttribute
    {
        private IAttributes attributes;
        private EAttribute type;
        private List<int> fences;
        public List<int> Fences
        {
            get { return fences; }
            // The setter sorts the caller's list in place, and the list is kept rather than
            // copied.
            set
            {
                fences = value;
                if (fences != null)
                    fences.Sort();
            }
        }

        public SegmentalAttribute(IAttributes attributes, EAttribute type)
        {
            this.attributes = attributes;
            this.type = type;
            this.Fences = new List<int>();
        }

        public int CurrentSegment
        {
            get
            {
                if (this.Fences != null)
                {
                    int val = attributes[type];
                    for (int i = this.Fences.Count - 1; i >= 0; i--)
                    {
                        // A value equal to a fence counts as the lower segment, e.g. fences 0,
                        // 100, 200 and value 200 give 2, not 3.
                        if (val > this.Fences[i])
                            return i + 1;
                    }

                    // Values from 1 up to the first fence are segment 1; zero or negative gives 0.
                    if (val > 0)
                        return 1;
                }

                return 0;
            }
        }

        public float CurrentPercent
        {
            get
            {
                float percent = 0;
                if (this.fences != null)
                {
                    int seg = this.CurrentSegment;
                    if (seg == 0)
                        return 0;
                    // Past the last fence, or segment 1 with no fences, is full.
                    if (seg >= this.fences.Count)
                        return 1;

                    // e.g. fences 0, 100, 200 and value 150: seg 2, from fence 1 up to fence 2;
                    // segment 1 at or below the first fence runs from 0 up to it.
                    int cur = attributes[type];
                    bool belowFirst = cur <= this.fences[0];
                    int top = belowFirst ? this.fences[0] : this.fences[seg];
                    int bottom = belowFirst ? 0 : this.fences[seg - 1];

                    percent = (float)(cur - bottom) / (float)(top - bottom);
                }

                return percent;
            }
        }

        public int SetFence(int index, int fence)
        {
            if (index < this.Fences.Count)
            {
                this.fences[index] = fence;
                this.fences.Sort();

                // After sorting the value may move, so the index it ended at is searched for, the
                // last match winning on duplicates.
                if (this.fences[index] == fence)
                    return index;

                for (int i = this.fences.Count - 1; i >= 0; i--)
                {
                    if (this.fences[i] == fence)
                        return i;
                }
            }

            return -1;
        }

        public int AddFence(int fence)
        {
            this.fences.Add(fence);
            this.fences.Sort();

            for (int i = this.fences.Count - 1; i >= 0; i--)
            {
                if (this.fences[i] == fence)
                    return i;
            }

            return -1;
        }

        public void RemoveFence(int fence)
        {
            this.fences.Remove(fence);
        }

        public void RemoveFenceAt(int index)
        {
            this.fences.RemoveAt(index);
        }
    }
}
