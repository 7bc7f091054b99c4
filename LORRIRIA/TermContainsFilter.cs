using System;
using Lucene.Net.Search;
using System.Collections;
using Lucene.Net.Index;
using Lucene.Net.Util;

namespace LORRIRIA
{
    // A filter that returns the bits of those documents containing the given term
    internal sealed class TermContainsFilter : Filter
    {
        Term m_Term;

        public TermContainsFilter(Term term) { m_Term = term; }

        // construct a bit set of terms from the matching documents
        public override DocIdSet GetDocIdSet(AtomicReaderContext context, IBits acceptDocs)
        {
            AtomicReader reader = context.AtomicReader;
            // One bit per document slot up to MaxDoc; the slots of deleted documents are dropped by
            // acceptDocs below.
            FixedBitSet bits = new FixedBitSet(reader.MaxDoc);
            for (int i = 0; i < reader.MaxDoc; i++)
            {
                Lucene.Net.Documents.Document doc = reader.Document(i);
                string s = doc.Get(m_Term.Field);
                if (s != null)
                {
                    // if  the term is contained, we set the flag to true.
                    if (s.ToLower().Contains(m_Term.Text.ToLower())) bits.Set(i);
                }
            }
            return BitsFilteredDocIdSet.Wrap(bits, acceptDocs);
        }
    }
}
