/*
 * The host gets a LayoutException, and no layout opens, when the TX view is asked for with no
 * message or the RX view for a FreeRaw message. A gateway layout that cannot be built is reported
 * differently: ShowView still returns true, and the failure is recorded as an error message in
 * TestHost.Errors.
 */
using dSPACE.BusNavigator.Automation;
using HostStandIns.BusModel;
using ControlDesk.BusNavigatorInterfacesCD;
using Xunit;

namespace BusNavigatorLayoutGeneratorCD.Tests
{
    /// <summary>What the host is told when a layout cannot be had.</summary>
    public class ErrorPathTests
    {
        [Fact]
        public void NoMessageOrAMessageTypeWithoutLayoutRaisesLayoutExceptionAndOpensNothing()
        {
            using (TestHost host = new TestHost())
            {
                BnMessage message = host.Message("Powertrain/EngineData");
                message.MessageType = MessageType.FreeRaw;

                Assert.Throws<LayoutException>(() => host.Views.ShowTXView(null));
                Assert.Throws<LayoutException>(() => host.Views.ShowRXView(message));
                Assert.Empty(host.OpenLayouts);
            }
        }

        [Fact]
        public void AGatewayLayoutThatCannotBeCreatedIsReportedToTheHost()
        {
            using (TestHost host = new TestHost())
            {
                BnGateway gateway = host.Gateway("PowertrainGateway");
                // With no first controller the gateway layout cannot be created, which is the
                // failure this test expects to see reported.
                gateway.GWController1 = null;

                Assert.True(host.Views.ShowView(gateway));

                // TestHost.Errors is reached through the type rather than the host instance, so it
                // is shared by every test; the error text ends right after the prefix.
                Assert.Contains("Show Modal: error 14003 (Error): ", TestHost.Errors.Messages);
            }
        }
    }
}
