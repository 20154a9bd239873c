using System.Linq;
using Scout.Common.Libraries.Utils;
using Scout.Common.Security.Authorization.Static;
using Xunit;
using ZalbeNex.SkywaveMessaging.ServiceReference;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace SkywaveMessaging.Tests
{
    /// <summary>
    /// A message filled from a pattern (SkywaveMessageViewModel, NestedMessageViewModel), as the message editor fills it.
    /// </summary>
    public class MessageTests
    {
        private static SkywavePattern Pattern(MessageCategory category, params string[] nestedTexts)
        {
            return new SkywavePattern
                {
                    Name = "Stop", MessageAccess = UserAccess.Dispatcher, MessageCategory = category, MessageText = "STOP NOW",
                    NestedPatterns = nestedTexts.Select((text, i) => new NestedPattern { Name = "p" + i, PatternText = text, TagName = "t" + i }).ToList(),
                    AlertCode = 2, InfoType = 5, Priority = Priority.Low, Expires = 600, NotificationRequested = true,
                    Region = Region.Iorgl, TerminalAckRequest = true, TerminalAckRequestAccess = UserAccess.Dispatcher, Transport = Transport.VersaSat
                };
        }

        /// <summary>
        /// Each nested message is filled in its editor (starting from its pattern's text); the message is their hex
        /// digits and the check byte (the low byte of the inverted sum), with the pattern's settings.
        /// </summary>
        [Fact]
        public void FillingThePatternsNestedMessagesMakesTheMessageOfTheirHexAndItsCheckByte()
        {
            var viewModel = new SkywaveMessageViewModel(Pattern(MessageCategory.TransparentParam, "01", "00"), UserAccess.Dispatcher);
            foreach (var nested in viewModel.NestedMessages.ToList())
            {
                var editor = new NestedMessageViewModel(nested);
                if (nested.Name == "p1")
                {
                    editor.Text = " 0a ";
                }
                viewModel.EditNestedMessage(nested, editor.GetMessage());
            }
            viewModel.DeferyRequested = false;

            Assert.Null(viewModel.ErrorText);
            var message = viewModel.GetMessage();
            Assert.Equal("010af4", message.MessageContent);
            Assert.Equal(MessageCategory.TransparentParam, message.MessageCategory);
            Assert.Equal(new object[] { 2, 5, Priority.Low, 600.0, true, Transport.VersaSat, Region.Iorgl, true, false },
                         new object[] { message.AlertCode, message.InfoType, message.Priority, message.Expires, message.NotificationRequested,
                                        message.Transport, message.Region, message.TerminalAckRequest, message.DeferyRequested });
            Assert.Null(message.Repeats);
            Assert.Null(message.RepeatInterval);
        }

        [Fact]
        public void AMessageOfTextTakesThePatternsTextAndARepeatedOneItsIntervals()
        {
            var viewModel = new SkywaveMessageViewModel(Pattern(MessageCategory.Alphanumeric), UserAccess.Dispatcher);
            viewModel.DeferyRequested = true;
            viewModel.StringDeferyTime = "01:02:03:04";
            viewModel.SelectedRepeat = viewModel.Repeats.Single(item => item.Value == 3);
            viewModel.SelectedRepeatInterval = viewModel.RepeatIntervals.Single(item => item.Value == 10);

            var message = viewModel.GetMessage();
            Assert.Equal("STOP NOW", message.MessageContent);
            Assert.Equal(((1 * 24 + 2) * 60 + 3) * 60 + 4, message.DeferyTime);
            Assert.Equal(3, message.Repeats);
            Assert.Equal(10, message.RepeatInterval);
            Assert.Equal(0, message.WakeupInterval);
        }

        /// <summary>
        /// The editor's error tells the first rule broken: every nested message filled, the defer choice made, its
        /// time an interval of at most 5 days, the terminal's acknowledge chosen when the user may choose it.
        /// </summary>
        [Fact]
        public void TheMessagesErrorTellsTheFirstRuleBroken()
        {
            var pattern = Pattern(MessageCategory.TransparentParam, "01");
            pattern.TerminalAckRequest = null;
            var viewModel = new SkywaveMessageViewModel(pattern, UserAccess.Dispatcher);
            Assert.Equal("Должны быть заполнены все вложенные сообщения", viewModel.ErrorText);
            viewModel.EditNestedMessage(viewModel.NestedMessages[0], "01");
            Assert.Equal("Поле DeferyRequested должно быть заполнено.", viewModel.ErrorText);

            viewModel.DeferyRequested = true;
            Assert.StartsWith("Ошибка в поле DeferyTime", viewModel.ErrorText);
            Assert.Throws<UserInputException>(() => viewModel.StringDeferyTime = "00:24:00:00");
            Assert.Contains("дд:чч:мм:сс", viewModel.ErrorText);
            Assert.Throws<UserInputException>(() => viewModel.StringDeferyTime = "05:00:00:01");
            Assert.Equal("Ошибка в поле DeferyTime: Значение не может превышать 5 суток.", viewModel.ErrorText);
            viewModel.StringDeferyTime = "05:00:00:00";
            Assert.Equal("Ошибка в поле TerminalAckRequest: Поле должно быть заполнено", viewModel.ErrorText);

            // A pattern whose acknowledge only an administrator chooses leaves it to the pattern for a dispatcher.
            pattern.TerminalAckRequestAccess = UserAccess.Admin;
            Assert.Null(viewModel.ErrorText);
            Assert.False(viewModel.CanAccessRegion);
        }

        [Fact]
        public void TheRepeatIntervalAndTheWakeupIntervalExcludeEachOther()
        {
            var viewModel = new SkywaveMessageViewModel(Pattern(MessageCategory.Numeric), UserAccess.Admin);
            viewModel.SelectedRepeatInterval = viewModel.RepeatIntervals.Single(item => item.Value == 5);
            viewModel.SelectedWakeupInterval = viewModel.WakeupIntervals.Single(item => item.Value == 60);
            Assert.Equal(0, viewModel.RepeatInterval);
            viewModel.SelectedRepeatInterval = viewModel.RepeatIntervals.Single(item => item.Value == 99);
            Assert.Equal(0, viewModel.WakeupInterval);
            Assert.Equal(99, viewModel.RepeatInterval);
        }

        /// <summary>
        /// A nested message's text is hex digits, and all of them together whole bytes.
        /// </summary>
        [Fact]
        public void NestedTextsAreHexDigitsOfWholeBytes()
        {
            var viewModel = new SkywaveMessageViewModel(Pattern(MessageCategory.TransparentParam, "01", "2"), UserAccess.Dispatcher);
            var editor = new NestedMessageViewModel(viewModel.NestedMessages[1]);
            editor.Text = "  ";
            Assert.Throws<UserInputException>(() => editor.GetMessage());
            editor.Text = "0g";
            Assert.Throws<UserInputException>(() => editor.GetMessage());

            viewModel.EditNestedMessage(viewModel.NestedMessages[0], "01");
            viewModel.EditNestedMessage(viewModel.NestedMessages[1], "2");
            viewModel.DeferyRequested = false;
            Assert.Null(viewModel.ErrorText);
            Assert.Equal("Суммарная дли всех сообщений должна быть четной.", Assert.Throws<UserInputException>(() => viewModel.GetMessage()).Message);
        }
    }
}
