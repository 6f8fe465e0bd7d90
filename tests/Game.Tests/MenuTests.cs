using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void QuitEndsTheProgramAndLinksOpenTheirAddress()
        {
            using var s = new Session();
            Assert.Contains("open url: https://example.org/bird-game", s.Do("click btnSite"));
            s.Do("click btnQuit\nshow");
            Assert.True(Engine.Quit);
        }
    }
}
