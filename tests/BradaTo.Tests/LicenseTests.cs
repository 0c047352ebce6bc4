/*
 * Checks that a licence written to the database is read back, that a missing or partly empty one
 * is not active, and that the URL encoding round-trips. Each test gets its own empty data folder
 * from DataFolderTest, so no licence from another test is present.
 */
using System.Text;
using BradaTo.DataClasses;
using Xunit;

namespace BradaTo.Tests
{
    public class LicenseTests : DataFolderTest
    {
        [Fact]
        public void StoredLicenseIsLoadedBackAndActive()
        {
            // Only the writing constructor's side effect is wanted, and the instance is dropped.
            new BradaToLicense("Jane Doe", "ABCD-1234", "f00d");

            BradaToLicense loaded = new BradaToLicense();

            Assert.Equal("Jane Doe", loaded.regName);
            Assert.Equal("ABCD-1234", loaded.licenseKey);
            Assert.Equal("f00d", loaded.accountHash);
            Assert.True(loaded.Active);
        }

        [Fact]
        public void NoStoredLicenseIsNotActive()
        {
            BradaToLicense loaded = new BradaToLicense();

            Assert.Null(loaded.regName);
            Assert.Null(loaded.licenseKey);
            Assert.Null(loaded.accountHash);
            Assert.False(loaded.Active);
        }

        [Fact]
        public void LicenseWithAnEmptyFieldIsNotActive()
        {
            new BradaToLicense("Jane Doe", "", "f00d");

            Assert.False(new BradaToLicense().Active);
        }

        [Fact]
        public void EncodedTextDecodesBack()
        {
            string text = "Jana Nováková & Syn | Žluťoučký kůň";

            string encoded = BradaToLicense.EncodeText(text, Encoding.UTF8);

            // Spaces, ampersands and bars must all be encoded, and the accented letters must
            // survive the UTF-8 round trip.
            Assert.DoesNotContain(" ", encoded);
            Assert.DoesNotContain("&", encoded);
            Assert.DoesNotContain("|", encoded);
            Assert.Equal(text, BradaToLicense.DecodeText(encoded, Encoding.UTF8));
        }
    }
}
