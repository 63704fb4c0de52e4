using System.Threading.Tasks;
using Xunit;

namespace HTTPWebCallApplication.Tests
{
    public class LoginTests
    {
        [Fact]
        public void Starts_and_logs_in_to_ov2500() => App.Run(async app =>
        {
            Assert.Equal("Not Connected", app.Status);
            await app.Login("ov2500", "admin", "switch");
            Assert.True(app.Get<System.Windows.Forms.Button>("btnGetInventory").Enabled);
        });
    }
}
