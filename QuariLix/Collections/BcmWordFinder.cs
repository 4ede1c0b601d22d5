/*
 * Indexes a word list by adjacent character pairs and finds the words that share the most pairs
 * with a search pattern. Each word is lower-cased, wrapped in '@' and '[' and cut into two-byte
 * codes, with the first character in the high byte. MatEin files each code into a node list kept
 * in ascending order, where each node chains the indexes of the words holding that code. find
 * sorts the pattern's codes the same way and walks both ascending sequences together, counting
 * shared codes per word. Find keeps only the words whose count reaches the highest value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuariLix.Collections
{
    internal class BcmWordFinder
    {
        /// <summary>
        /// Node of the ascending list of pair codes; wskaznik heads the chain of indexes of words
        /// that contain content, and next leads to the next larger code.
        /// </summary>
        class ZType
        {
            public Int32 content;
            public SType wskaznik;
            public ZType next;
        }
        /// <summary>
        /// Link in a chain of word indexes; content is a position in words.
        /// </summary>
        class SType
        {
            public Int32 content;
            public SType next;
        }

        /// <summary>
        /// ZKopf is the node with the smallest code, or null before any word is learned. ZZapis and
        /// SZapis are cursors shared by MatEin and find, so two calls on one instance must not
        /// overlap.
        /// </summary>
        ZType ZKopf;
        ZType ZZapis;
        SType SZapis;
        /// <summary>
        /// Highest per-word count reached during the current search; Find resets it to zero before
        /// each one.
        /// </summary>
        byte maximalThreshold = 0;
        /// <summary>
        /// Learned words in learning order; a word's position here is the index stored in the
        /// chains and in Find's counter array.
        /// </summary>
        List<String> words;

        /// <summary>
        /// Files word index noweJ under code noweI. The walk stops at the first node with a larger
        /// code, leaving ZZwp on the last node whose code is not larger. An equal code gets the
        /// index pushed onto the front of its chain, and any other code gets a new node spliced in
        /// before ZZapis. A word that holds the same pair twice is filed twice under that code.
        /// </summary>
        private void MatEin(Int32 noweI, Int32 noweJ)
        {
            // Detached placeholder with content zero, so the equality test has a node to read when
            // the walk passes no node.
            ZType ZZwp = new ZType();

            ZZapis = ZKopf;
            Boolean czy = true;
            while (czy && ZZapis != null)
            {
                if (noweI >= ZZapis.content)
                {
                    ZZwp = ZZapis;
                    ZZapis = ZZapis.next;
                }
                else
                    czy = false;
            }
            if (noweI == ZZwp.content)
            {
                SType SZw = new SType { content = noweJ, next = ZZwp.wskaznik };
                ZZwp.wskaznik = SZw;
            }
            else
            {
                SType SZw = new SType { content = noweJ, next = null };
                ZType ZZw = new ZType { content = noweI, wskaznik = SZw, next = ZZapis };
                // When no node was passed, because the list is empty or every code is larger,
                // ZZapis still equals ZKopf and the new node becomes the head.
                if (ZZapis == ZKopf)
                    ZKopf = ZZw;
                else
                    ZZwp.next = ZZw;
            }
        }

        private void learnWord(string word)
        {
            words.Add(word);

            // The markers give the first and last letters pairs of their own: "cat" becomes
            // "@cat[", with codes for "@c", "ca", "at" and "t[", which is four codes for three
            // letters.
            string idxword = "@" + word + "[";

            byte[] szrubka = System.Text.Encoding.ASCII.GetBytes(idxword);

            for (Int32 i = 0; i < szrubka.Length - 1; i++)
            {
                // For '@' (64) and 'c' (99) this gives 64 * 256 + 99 = 16483.
                Int32 element = (szrubka[i] << 8) + szrubka[i + 1];
                // The index is the position of the word just appended to words.
                MatEin(element, words.Count - 1);

            }
        }

        private void learnVocabulary(IEnumerable<string> words)
        {
            // Dropping the head discards the old index, so a new vocabulary replaces what was
            // learned instead of extending it.
            ZKopf = null;
            Console.WriteLine("Ucze sie zawartosci slownika");

            if (this.words == null)
            {
                this.words = new List<string>();
            }

            // Positions restart at zero to match the fresh index.
            this.words.Clear();

            foreach (string row in words)
            {
                // Find lower-cases the pattern the same way, so matching ignores case, and Find
                // returns these lower-cased copies.
                learnWord(row.ToLower());
            }
        }


        public BcmWordFinder(IEnumerable<string> words)
        {
            learnVocabulary(words);
        }

        void UstalPole(int[] SzukPole, out int IleP, string pattern)
        {
            for (int i = 0; i < SzukPole.Length; i++)
            {
                SzukPole[i] = 0;
            }

            IleP = pattern.Length -1;

            byte[] szrubka = System.Text.Encoding.ASCII.GetBytes(pattern);
            
            for (Int32 i = 1; i < szrubka.Length; i++)
                SzukPole[i] = (szrubka[i - 1] << 8) + szrubka[i];

            for (Int32 i = 1; i <= IleP; i++)
                for (Int32 j = 1; j <= i; j++)
                    if (SzukPole[j] > SzukPole[i])
                    {
                        Int32 zwp = SzukPole[i];
                        SzukPole[i] = SzukPole[j];
                        SzukPole[j] = zwp;
                    }
        }

        /// <summary>
        /// Records one more shared code for word i and raises maximalThreshold when this count
        /// passes it.
        /// </summary>
        void IncrAusPole(byte[] result, int i)
        {
            result[i]++;
            if (result[i] > maximalThreshold)
                maximalThreshold = result[i];
        }

        /// <summary>
        /// Merges the sorted pattern codes with the sorted node list. The node cursor skips codes
        /// below the current slot, and the slot skips codes below the current node. An equal pair
        /// credits each word index in that node's chain, and the loop ends when either side runs
        /// out.
        /// </summary>
        void find(string pattern, byte[] result)
        {
            Int32 slot, pairCount;
            // Holds at least pattern.Length + 1 slots, so the codes in slots 1 to pairCount fit.
            Int32[] Szk = new Int32[Math.Max(13, pattern.Length + 1)];
            UstalPole(Szk, out pairCount, pattern);
            slot = 1;
            ZZapis = ZKopf;

            while (ZZapis != null && slot <= pairCount)
            {
                while (ZZapis != null && Szk[slot] > ZZapis.content)
                    ZZapis = ZZapis.next;
                if (ZZapis == null)
                    break;
                // Skips pattern codes that no node holds. slot can pass pairCount here, and then
                // Szk[slot] reads a zero-filled slot or past the array.
                while (Szk[slot] < ZZapis.content && slot <= pairCount)
                    slot++;
                // After a match slot advances, so a duplicated pattern pair counts only once per
                // node.
                if (Szk[slot] == ZZapis.content)
                {
                    SZapis = ZZapis.wskaznik;
                    while (SZapis != null)
                    {
                        // A word listed twice in the chain, because it holds this pair twice,
                        // gains two.
                        IncrAusPole(result, SZapis.content);
                        SZapis = SZapis.next;
                    }
                    slot++;
                }
                if (ZZapis != null)
                    ZZapis = ZZapis.next;
            }
        }

        public List<string> Find(string pattern)
        {
            // One counter per learned word, indexed by its position in words.
            byte[] AusPole = new byte[words.Count];
            List<string> list = new List<string>();

            if (string.IsNullOrEmpty(pattern))
            {
                return list;
            }

            pattern = pattern.ToLower();
            string idxPattern = "@" + pattern + "[";
         
            maximalThreshold = 0;
            find(idxPattern, AusPole);

            byte maxThreshold = maximalThreshold;
            Console.WriteLine("Próg: " + maxThreshold);
            for (int i = 0; i < words.Count; i++)
            {
                //aby nie było ewenntualnych losowych "strzałów"
                if (AusPole[i] == maxThreshold && maxThreshold > 0)
                {
                    list.Add(words[i]);
                }
            }

            return list;
        }




    }
}
