using System.IO;
using Xunit;

namespace FEZConfig.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void C2_Ping_prints_the_boards_answer()
        {
            using (var app = new App())
            {
                app.Select("G120");
                Assert.Equal("G120_MyG120 is connected", app.StatusText);
                app.Click(app.Main._connectionForm, "bt_Ping_Click");
                Assert.Contains("Pinging... TinyCLR", app.Output);
            }
        }
    }
}
