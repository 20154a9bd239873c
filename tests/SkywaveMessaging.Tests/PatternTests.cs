using System.Linq;
using Scout.Common.Libraries.Utils;
using Scout.Common.Security.Authorization.Static;
using Xunit;
using ZalbeNex.SkywaveMessaging.ServiceReference;
using ZalbeNex.SkywaveMessaging.ViewModel;

namespace SkywaveMessaging.Tests
{
    /// <summary>
    /// The administrator's editors of patterns and profiles (SkywavePatternViewModel, NestedPatternViewModel, ProfileViewModel).
    /// </summary>
    public class PatternTests
    {
        /// <summary>
        /// The pattern editor's error tells the first rule broken: a name, an access, a parametric pattern's nested
        /// patterns of whole bytes together (a text pattern's text), an expiry of at most 4 hours, both flags chosen.
        /// </summary>
        [Fact]
        public void ThePatternsErrorTellsTheFirstRuleBroken()
        {
            var viewModel = new SkywavePatternViewModel(new SkywavePattern());
            Assert.Equal("Поле Name должно быть заполнено", viewModel.ErrorText);
            Assert.Throws<UserInputException>(() => viewModel.Name = " ");
            viewModel.Name = "Stop";
            Assert.Equal("Поле MessageAccess должно быть заполнено", viewModel.ErrorText);
            Assert.Throws<UserInputException>(() => viewModel.MessageAccess = UserAccess.None);
            viewModel.SelectedMessageAccess = viewModel.UserAccessesWithoutNone.Single(item => item.Value == UserAccess.Manager);

            viewModel.SelectedMessageCategory = viewModel.MessageCategories.Single(item => item.Value == MessageCategory.Alphanumeric);
            Assert.Equal("Поле MessageText должно быть заполнено", viewModel.ErrorText);
            viewModel.MessageCategory = MessageCategory.TransparentParam;
            Assert.StartsWith("Ошибка в поле Вложенные шаблоны", viewModel.ErrorText);
            viewModel.AddNestedPattern(new NestedPattern { Name = "a", PatternText = "ab" });
            viewModel.AddNestedPattern(new NestedPattern { Name = "b", PatternText = "c" });
            Assert.Equal("Суммарная дли всех сообщений должна быть четной.", viewModel.ErrorText);
            viewModel.EditNestedPattern(viewModel.NestedPatterns[1], new NestedPattern { Name = "b", PatternText = "cd" });

            // A new pattern has no expiry yet; the editor's first entry of it is not taken.
            Assert.StartsWith("Ошибка в поле Expires", viewModel.ErrorText);
            viewModel.StringExpires = "00:04:00:00";
            viewModel.StringExpires = "00:04:00:00";
            Assert.Equal(14400, viewModel.Expires);
            Assert.Throws<UserInputException>(() => viewModel.StringExpires = "00:04:00:01");
            Assert.Equal("Ошибка в поле Expires: Значение не может превышать 4 часа.", viewModel.ErrorText);
            viewModel.StringExpires = "00:00:30:00";
            Assert.Equal("Поле NotificationRequested должно быть заполнено", viewModel.ErrorText);
            viewModel.NotificationRequested = false;
            Assert.Equal("Поле TerminalAckRequest должно быть заполнено", viewModel.ErrorText);
            viewModel.TerminalAckRequest = true;
            Assert.Null(viewModel.ErrorText);
            Assert.Throws<UserInputException>(() => viewModel.AlertCode = 4);
            Assert.Throws<UserInputException>(() => viewModel.InfoType = 16);
        }

        /// <summary>
        /// A pattern edited and written back keeps only the content of its category: a parametric one its nested
        /// patterns and no text, a text one its text and no nested patterns.
        /// </summary>
        [Fact]
        public void APatternWrittenBackKeepsTheContentOfItsCategory()
        {
            var model = new SkywavePattern
                {
                    Name = "Stop", MessageAccess = UserAccess.Dispatcher, MessageCategory = MessageCategory.Alphanumeric,
                    MessageText = "STOP", Expires = 600.7, TerminalAckRequestAccess = UserAccess.Admin
                };
            var viewModel = new SkywavePatternViewModel(model);
            Assert.Equal("STOP", viewModel.MessageText);
            Assert.Equal("00:00:10:00", viewModel.StringExpires);

            var nested = new NestedPattern();
            var nestedEditor = new NestedPatternViewModel(nested);
            Assert.Throws<UserInputException>(() => nestedEditor.ToModel());
            nestedEditor.Name = "speed";
            nestedEditor.PatternText = "00";
            nestedEditor.ToModel();
            viewModel.MessageCategory = MessageCategory.TransparentParam;
            viewModel.AddNestedPattern(nested);
            viewModel.ToModel();
            Assert.Equal("", model.MessageText);
            Assert.Equal("00", model.NestedPatterns.Single().PatternText);
            Assert.Equal(600.0, model.Expires);

            viewModel.MessageCategory = MessageCategory.Numeric;
            viewModel.MessageText = "123";
            viewModel.ToModel();
            Assert.Equal("123", model.MessageText);
            Assert.Empty(model.NestedPatterns);
        }

        /// <summary>
        /// Names are unique in their list: nested patterns in a pattern, patterns in a profile; an edit may keep its
        /// own name, but not take another's.
        /// </summary>
        [Fact]
        public void NamesAreUniqueInTheirList()
        {
            var pattern = new SkywavePatternViewModel(new SkywavePattern());
            var a = new NestedPattern { Name = "a" };
            pattern.AddNestedPattern(a);
            pattern.AddNestedPattern(new NestedPattern { Name = "b" });
            Assert.Throws<UserInputException>(() => pattern.AddNestedPattern(new NestedPattern { Name = "a" }));
            Assert.Throws<UserInputException>(() => pattern.EditNestedPattern(a, new NestedPattern { Name = "b" }));
            pattern.EditNestedPattern(a, new NestedPattern { Name = "a", TagName = "x" });
            Assert.Equal("x", a.TagName);

            var profile = new ProfileViewModel(new Profile { Name = "P", SkywavePatterns = { new SkywavePattern { Name = "a" }, new SkywavePattern { Name = "b" } } });
            Assert.Throws<UserInputException>(() => profile.AddPattern(new SkywavePattern { Name = "b" }));
            Assert.Throws<UserInputException>(() => profile.EditPattern(profile.Patterns[0], new SkywavePattern { Name = "b" }));
            profile.EditPattern(profile.Patterns[0], new SkywavePattern { Name = "c" });
            Assert.Equal(new[] { "c", "b" }, profile.Patterns.Select(item => item.Name));
        }
    }
}
