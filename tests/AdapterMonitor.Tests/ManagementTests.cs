/*
 * Exercises the management port with a real TCP client and the command dispatcher with a recording
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using AdapterMonitor;
using Atheros.Remoting;
using Xunit;

namespace AdapterMonitor.Tests
{
    public class ManagementTests
    {
        [Fact]
        public void SetRadioStatusTurnsTheRadioOffAndSendsTheRow()
        {
            using (Fixture fixture = new Fixture(Fixture.Usb, Fixture.Pci))
            using (TcpClient client = Connect(fixture))
            {
                // The malformed line and the unknown command come first; since the first event
                // back is the ADD_ROW for the radio change, neither of them produced an event.
                // Data is itself a JSON string, hence the doubled escaping.
                FolksyEvent evt = Fixture.Send(client, "not json\n{\"CommandId\":\"NOPE\"}\n{\"CommandId\":\"SET_RADIO_STATUS\",\"Data\":\"{\\\"guid\\\":\\\""
                    + Fixture.UsbGuid + "\\\",\\\"bOnRadioStaus\\\":false}\"}");
                Assert.Equal("ADD_ROW", evt.EventType);
                AdapterView row = Json.Parse<AdapterView>(evt.Data);
                Assert.Equal(Fixture.UsbGuid, row.Guid);
                Assert.Equal("Hardware Off;15;0;", row.RadioState);
                Assert.Equal("Hardware Off;15;0;", fixture.List.Items[0].SubItems[4].Text);
                // The PCI row keeps its radio on, so the command changed only the adapter its guid
                // names.
                Assert.Equal("On;14;", fixture.List.Items[1].SubItems[4].Text);
            }
        }

        private static TcpClient Connect(Fixture fixture)
        {
            fixture.Expose();
            return new TcpClient("127.0.0.1", AWiCMgrManagement.EDVAC_IPC_CONTROL_PORT);
        }

        private class Handler : IAWiCMgrCommandHandler
        {
            /// <summary>
            /// Records each command's Data in arrival order.
            /// </summary>
            public List<string> Data = new List<string>();

            public void ProcessCommand(IAWiCMgrManagementContext managementContext, IFolksyCommand folksyCommand)
            {
                Data.Add(folksyCommand.Data);
            }
        }

        [Fact]
        public void DispatcherTakesOneHandlerATypeAndRefusesUnknownAndNullCommands()
        {
            AWiCMgrCommandDispatcher dispatcher = new AWiCMgrCommandDispatcher();
            Handler handler = new Handler();
            dispatcher.AddCommandHandler("REFRESH", handler);
            // Each command id takes one handler; registering a second throws instead of replacing
            // the first.
            Assert.Throws<ArgumentException>(() => dispatcher.AddCommandHandler("REFRESH", new Handler()));

            Assert.True(dispatcher.Dispatch(null, new FolksyCommand { CommandId = "REFRESH", Data = "x" }));
            // Command ids are matched case-sensitively, so lower-case refresh finds no handler and
            // Dispatch returns false.
            Assert.False(dispatcher.Dispatch(null, new FolksyCommand { CommandId = "refresh" }));
            Assert.Throws<ArgumentNullException>(() => dispatcher.Dispatch(null, null));
            Assert.Equal(new[] { "x" }, handler.Data);

            Assert.True(dispatcher.RemoveCommandHandler("REFRESH"));
            Assert.False(dispatcher.Dispatch(null, new FolksyCommand { CommandId = "REFRESH" }));
        }
    }
}
