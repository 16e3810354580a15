/*
 * Loads the compiled shop framework and checks its metadata: objects in order, levels, attributes
 * with decimals, many-to-one and one-to-many relations, and lookups, which must all point at the
 * same FrameworkObject instances the framework holds. A second test loads it through
 * BusinessFrameworkLoader in another application domain and unloads it afterwards; a third expects
 * an assembly without the framework resource to be refused with an exact message.
 */
using System;
using System.IO;
using Vallevan.Metadata;
using Vallevan.Metadata.Loader;
using Xunit;

namespace Metadata.Tests
{
    public class BusinessFrameworkTests
    {
        [Fact]
        public void LoadsObjectsLevelsAttributesRelationsAndLookups()
        {
            BusinessFramework framework = new BusinessFramework(ShopFramework.AssemblyPath);

            Assert.Equal("Shop", framework.Namespace);
            Assert.Equal(new[] { "Customer", "Order" }, Array.ConvertAll(framework.ObjectCollection, o => o.ObjectName));
            // The lowercase name still finds Order, so the lookup by name ignores case.
            FrameworkObject order = framework.FindFrameworkObjectByName("order");
            // The object's error message is shown as the failure text if loading it reported an
            // error.
            Assert.False(order.HasError, order.ErrorMessage);
            Assert.Equal("OrderLine", order.FindLevelByLevelName("OrderLine").Name);
            AttributeItem quantity = order.FindAttributeByName("Quantity");
            Assert.Equal(2, quantity.Decimals);
            Assert.Equal("OrderLine", quantity.Level.Name);
            ManyToOne customer = (ManyToOne)order.Metadata.ManyToOneCollection["OrderCustomer"];
            // Assert.Same: the relation's target is the framework's own Customer instance, not a
            // copy.
            Assert.Same(framework.FindFrameworkObjectByName("Customer"), customer.BusinessComponentObject);
            Assert.Equal("CustomerId", ((AttributeItem)customer.ForeignKeys[0]).Name);
            LookupInfo lookup = (LookupInfo)order.Metadata.LookupInfoCollection[0];
            Assert.Same(customer.BusinessComponentObject, lookup.DataProviderObject);
            Assert.True(lookup.DataProviderObject.IsUsedInLookup);
            // The reverse relation on Customer points back to the very Order instance looked up
            // above.
            OneToMany orders = (OneToMany)framework.FindFrameworkObjectByName("Customer").Metadata.OneToManyCollection[0];
            Assert.Same(order, orders.BusinessComponentObject);
        }

        [Fact]
        public void LoadsInSeparateAppDomain()
        {
            // The loader is given the folder holding the assembly; Unload sits in finally so the
            // domain is released even when an assertion fails.
            BusinessFrameworkLoader loader = new BusinessFrameworkLoader(ShopFramework.Folder);
            try
            {
                BusinessFramework framework = loader.LoadAssembly(ShopFramework.AssemblyPath);
                Assert.Equal(2, framework.ObjectCollection.Length);
                Assert.Equal("Customer Name", framework.FindFrameworkObjectByName("Customer").FindAttributeByName("CustomerName").Description);
            }
            finally
            {
                loader.Unload();
            }
        }

        [Fact]
        public void AssemblyWithoutFrameworkXmlIsRefused()
        {
            string plain = ShopFramework.Compile("Plain", ShopFramework.Source, false);
            Exception error = Assert.Throws<Exception>(() => new BusinessFramework(plain));
            // The message must match exactly, trailing space included, and the exception must be
            // of type Exception itself, as Assert.Throws checks the exact type.
            Assert.Equal("Assembly is not a ValleVan Business Framework. Resource file Framework.xml not found. ", error.Message);
        }
    }
}
