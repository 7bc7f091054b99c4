using System;
using LORRIRIA;
using Xunit;

namespace ixvoTra.Tests
{
    // Tests that start the index master share it; at the end it is destroyed as frmIndex does on close,
    // which ends its sync thread.
    public class IndexFixture : IDisposable
    {
        public void Dispose()
        {
            EMailIndexMaster.Instance.Destroy();
        }
    }

    [CollectionDefinition("Index")]
    public class IndexCollection : ICollectionFixture<IndexFixture> { }
}
