/*
 * A fixed-size set of bits packed 32 to an int, with per-bit access, counting, and word-wise AND
 * and OR that return new sets. The copy constructor clones the word array, so the two sets share
 * no storage.
 */
using System;

namespace IxvoNo.WordNet
{
    public class BitSet
    {
        private readonly int[] bits;
        private readonly int nbits;
        private readonly int size;

        public BitSet(int n)
        {
            nbits = n;
            // Rounds up to whole words: 40 bits need (40+31)>>5 = 2 ints.
            size = (nbits + 31) >> 5;
            bits = new int[size];
        }

        public BitSet(BitSet b)
        {
            nbits = b.nbits;
            size = b.size;
            bits = (int[])b.bits.Clone();
        }

        public bool this[int n]
        {
            // Bit n lives in word n>>5 at position n&31, so bit 37 is word 1, bit 5.
            get { return (bits[n >> 5] & (1 << (n & 31))) != 0; }
            set
            {
                int mask = 1 << (n & 31);
                if (value) 
                    bits[n >> 5] |= mask;
                else 
                    bits[n >> 5] &= ~mask;
            }
        }

        public int Card
        {
            get
            {
                int card = 0;
                for (int i = 0; i < nbits; i++)
                    if (this[i]) card++;
                return card;
            }
        }

        public BitSet And(BitSet a)
        {
            // The result takes this set's length, and the argument is read for the same number of
            // words.
            BitSet b = new BitSet(nbits);
            for (int i = 0; i < size; i++)
                b.bits[i] = bits[i] & a.bits[i];
            return b;
        }

        public BitSet Or(BitSet a)
        {
            BitSet b = new BitSet(nbits);
            for (int i = 0; i < size; i++)
                b.bits[i] = bits[i] | a.bits[i];
            return b;
        }

        public override bool Equals(object o)
        {
            BitSet bset = (BitSet)o;
            for (int i = 0; i < size; i++)
                if (bits[i] != bset.bits[i])
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int sum = 0;
            // Sums the words, wrapping on overflow, so sets with equal words hash alike.
            for (int i = 0; i < size; i++)
                sum += bits[i];
            return sum;
        }

        public void display()
        {
            display("");
        }

        public void display(String s)
        {
            // Within this namespace, Console resolves to the local class, so this output is
            // discarded.
            Console.Write(s + " ");
            for (int i = 0; i < nbits; i++)
                if ((bits[i >> 5] & (1 << (i & 31))) != 0)
                    Console.Write("1");
                else
                    Console.Write("0");
            Console.WriteLine();
        }
    }
}
