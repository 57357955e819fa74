/*
 * Runs the program's Main in-process through reflection, feeds it scripted menu input through
 * Console.SetIn and captures everything written to Console.Out as lines. Each test checks those
 * lines for game titles, labelled number lines and error messages. Repeat builds scripts that play
 * one option Draws times and then send 0, which the last test shows ends Main. Picks pulls out the
 * numbers after a label, and AssertDraw checks each pick's count, padding, range and order. Run
 * swaps the process-wide console reader and writer, so every test depends on that redirection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace LotteryGenerator.Tests
{
    public class ProgramTests
    {
        // Each game is drawn this many times in one run, so that a wrong range or rule shows.
        const int Draws = 200;

        static string[] Run(string input)
        {
            // Main is looked up as a non-public static method and is invoked below with a single
            // empty string array. It must keep that shape for the lookup and the call to work.
            var main = Type.GetType("LotteryGenerator.Program, LotteryGenerator")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            main.Invoke(null, new object[] { new string[0] });
            // Output is split on Environment.NewLine, so the tests match whole lines exactly as
            // Main wrote them.
            return output.ToString().Split(Environment.NewLine);
        }

        /// <summary>
        /// For "1", the script is "1\n" repeated 200 times and then "0\n". A multi-line argument
        /// such as "4\n2" repeats as a whole block, so each block is one complete menu round.
        /// </summary>
        static string Repeat(string lines) => string.Concat(Enumerable.Repeat(lines + "\n", Draws)) + "0\n";

        /// <summary>
        /// Only lines starting with the label are kept, and the rest of each line is split on
        /// single spaces. For example, "05 12" after the label gives ["05","12"]. Picks stay in
        /// output order, so tests can pair them by index.
        /// </summary>
        static string[][] Picks(string[] output, string label) =>
            output.Where(l => l.StartsWith(label)).Select(l => l.Substring(label.Length).Split(' ')).ToArray();

        // Two-digit, sorted, distinct numbers from min to max.
        static int[] AssertDraw(string[] picks, int count, int min, int max)
        {
            Assert.Equal(count, picks.Length);
            // Requiring two characters means single-digit numbers must be zero-padded, so 5 prints
            // as "05".
            Assert.All(picks, p => Assert.Equal(2, p.Length));
            var numbers = picks.Select(int.Parse).ToArray();
            Assert.All(numbers, n => Assert.InRange(n, min, max));
            // Every adjacent pair must be strictly increasing, which proves the numbers are both
            // sorted and distinct; 03 03 would fail. The picks are shown as the failure message.
            Assert.True(numbers.Zip(numbers.Skip(1), (a, b) => a < b).All(x => x), string.Join(" ", picks));
            return numbers;
        }

        [Fact]
        public void Option1PrintsSixFrom38AndSpecialFrom8()
        {
            var output = Run(Repeat("1"));
            Assert.Equal(Draws, output.Count(l => l == "威力彩"));
            Assert.All(Picks(output, "一般號："), p => AssertDraw(p, 6, 1, 38));
            Assert.All(Picks(output, "特別號："), p => AssertDraw(p, 1, 1, 8));
        }

        [Fact]
        public void Option2PrintsSixFrom49AndAnotherSpecial()
        {
            var output = Run(Repeat("2"));
            Assert.Equal(Draws, output.Count(l => l == "大樂透"));
            var mains = Picks(output, "一般號：").Select(p => AssertDraw(p, 6, 1, 49)).ToArray();
            // The specials are paired with the mains by index. This relies on each draw printing
            // its main line before its special line.
            var specials = Picks(output, "特別號：").Select(p => AssertDraw(p, 1, 1, 49)[0]).ToArray();
            Assert.Equal(Draws, specials.Length);
            for (int i = 0; i < Draws; i++)
                Assert.DoesNotContain(specials[i], mains[i]);
        }

        [Fact]
        public void Option3PrintsFiveFrom39()
        {
            var output = Run(Repeat("3"));
            Assert.Equal(Draws, output.Count(l => l == "今彩539"));
            Assert.All(Picks(output, "號碼："), p => AssertDraw(p, 5, 1, 39));
        }

        [Theory]
        [InlineData("4", "39樂合彩", 39)]
        [InlineData("5", "49樂合彩", 49)]
        public void Options4And5PrintTheTypedCountFromTheirRange(string choice, string title, int max)
        {
            var output = Run(Repeat($"{choice}\n2\n{choice}\n3\n{choice}\n4"));
            Assert.Equal(3 * Draws, output.Count(l => l == title));
            var picks = Picks(output, "號碼：");
            // Each block plays the option with counts 2, 3 and 4 in turn, so pick i expects 2 + i
            // % 3 numbers: i = 0 gives 2 and i = 4 gives 3.
            var numbers = picks.SelectMany((p, i) => AssertDraw(p, 2 + i % 3, 1, max)).ToArray();
            // Across all picks, at least one number must fall in the top ten of the range, for
            // example 30 to 39 when max is 39.
            Assert.Contains(numbers, n => n > max - 10);
        }

        [Theory]
        [InlineData("4")]
        [InlineData("5")]
        public void Options4And5RejectACountOutside2To4AndReturnToTheMenu(string choice)
        {
            // Counts 1 and 5 and the non-number x each give one error line and return to the menu
            // without a draw. After that, option 3 runs once.
            var output = Run($"{choice}\n1\n{choice}\n5\n{choice}\nx\n3\n0\n");
            Assert.Equal(3, output.Count(l => l.EndsWith("輸入錯誤！")));
            Assert.Single(Picks(output, "號碼："));
            Assert.Single(output, "今彩539");
        }

        [Theory]
        [InlineData("6", "3星彩", 3)]
        [InlineData("7", "4星彩", 4)]
        public void Options6And7PrintUnpaddedDigits(string choice, string title, int count)
        {
            var output = Run(Repeat(choice));
            Assert.Equal(Draws, output.Count(l => l == title));
            Assert.All(Picks(output, "號碼："), p =>
            {
                Assert.Equal(count, p.Length);
                // Each digit is a single character with no padding. No sort or distinct check
                // applies, so repeated digits are accepted.
                Assert.All(p, d => Assert.Matches("^[0-9]$", d));
            });
        }

        [Fact]
        public void Option8PrintsTwentyFrom80ASpecialAndTheHintsThatReach13()
        {
            var output = Run(Repeat("8"));
            Assert.Equal(Draws, output.Count(l => l == "BINGO BINGO賓果賓果"));
            for (int i = 0; i < output.Length; i++)
            {
                if (!output[i].StartsWith("號碼："))
                    continue;
                // The line is split at the separator literal into the twenty main numbers and the
                // special number.
                var parts = output[i].Substring("號碼：".Length).Split(" | 特別號：");
                var numbers = AssertDraw(parts[0].Split(' '), 20, 1, 80);
                int special = AssertDraw(new[] { parts[1] }, 1, 1, 80)[0];
                Assert.DoesNotContain(special, numbers);

                // Hint lines are every line between the number line and the closing line. The
                // expected hints follow the fixed order ≤40, >40, odd, even and keep only counts
                // of at least 13. For example, 14 numbers ≤ 40 and 6 above, with 10 odd and 10
                // even, expect only the first hint.
                var hints = output.Skip(i + 1).TakeWhile(l => l != "祝您中獎").ToArray();
                var expected = new[] { ("小", numbers.Count(n => n <= 40)), ("大", numbers.Count(n => n > 40)),
                    ("單", numbers.Count(n => n % 2 == 1)), ("雙", numbers.Count(n => n % 2 == 0)) }
                    .Where(h => h.Item2 >= 13).Select(h => "提示：" + h.Item1);
                Assert.Equal(expected, hints);
            }
        }

        [Fact]
        public void Option9RunsAllEightGamesInOrder()
        {
            var titles = new[] { "威力彩", "大樂透", "今彩539", "39樂合彩", "49樂合彩", "3星彩", "4星彩", "BINGO BINGO賓果賓果" };
            // The 2 and 4 answer the count prompts of the two games that ask for one. Since the
            // five-number game comes first, the first three labelled picks have 5, 2 and 4
            // numbers.
            var output = Run("9\n2\n4\n0\n");
            Assert.Equal(titles, output.Where(titles.Contains));
            Assert.Equal(new[] { 5, 2, 4 }, Picks(output, "號碼：").Take(3).Select(p => p.Length));
        }

        [Fact]
        public void UnknownChoiceReturnsToTheMenuAndZeroEndsMain()
        {
            // The 1 after 0 must never be read, because no game title may appear. The exit line
            // prints twice, once for each menu display.
            var output = Run("x\n0\n1\n");
            Assert.Single(output, "無效的輸入，請重新輸入。");
            Assert.Equal(2, output.Count(l => l == "0: 離開程式"));
            Assert.DoesNotContain("威力彩", output);
        }
    }
}
