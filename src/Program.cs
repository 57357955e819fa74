/*
 * Runs a console menu that prints random lottery-style number picks until the user enters 0. Main
 * reads one line per pass and dispatches on its exact text to one of eight RunCase methods, or to
 * all eight in order for option 9. Every draw uses the single static Random field. Picks without
 * repeats go through GenerateUniqueNumbers, and FormatNumber pads them to two digits for display.
 * Options 4 and 5 read a second line for the count, so under option 9 the run pauses for that
 * input partway through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LotteryGenerator
{
    class Program
    {
        /// <summary>
        /// One generator, created once at startup and shared by every method that draws numbers.
        /// </summary>
        static Random random = new Random();

        static void Main(string[] args)
        {
            // Each pass shows the menu, handles one choice and prints a blank line. Only the exact
            // input "0" ends the loop.
            while (true)
            {
                Console.WriteLine("請輸入選項：");
                Console.WriteLine("1: 01～38隨機6個號碼＋01～08特別號");
                Console.WriteLine("2: 01～49隨機7個號碼(第7個為特別號)");
                Console.WriteLine("3: 01～39隨機5個號碼");
                Console.WriteLine("4: 01～39隨機 X 個號碼（X = 2,3,4）");
                Console.WriteLine("5: 01～49隨機 X 個號碼（X = 2,3,4）");
                Console.WriteLine("6: 0～9隨機3個號碼(可重複)");
                Console.WriteLine("7: 0～9隨機4個號碼(可重複)");
                Console.WriteLine("8: 01～80隨機20個號碼＋特別號＆檢查大小及單雙");
                Console.WriteLine("9: 執行上述所有項目");
                Console.WriteLine("0: 離開程式");

                Console.Write("請輸入選項：");
                string input = Console.ReadLine();
                Console.WriteLine();

                if (input == "0")
                    break;

                // Matching is on the exact string, so input such as " 1" or "01" falls through to
                // the default message.
                switch (input)
                {
                    case "1":
                        RunCase1();
                        break;
                    case "2":
                        RunCase2();
                        break;
                    case "3":
                        RunCase3();
                        break;
                    case "4":
                        RunCase4();
                        break;
                    case "5":
                        RunCase5();
                        break;
                    case "6":
                        RunCase6();
                        break;
                    case "7":
                        RunCase7();
                        break;
                    case "8":
                        RunCase8();
                        break;
                    // Runs all eight draws in menu order. Options 4 and 5 still prompt for their
                    // own count here, and a bad count skips only that draw.
                    case "9":
                        RunCase1();
                        RunCase2();
                        RunCase3();
                        RunCase4();
                        RunCase5();
                        RunCase6();
                        RunCase7();
                        RunCase8();
                        break;
                    default:
                        Console.WriteLine("無效的輸入，請重新輸入。");
                        break;
                }

                Console.WriteLine();
            }
        }

        /// <summary>
        /// Returns count distinct values from min to max inclusive, in random order. Callers sort
        /// the result themselves if they want it ordered.
        /// </summary>
        private static List<int> GenerateUniqueNumbers(int min, int max, int count)
        {
            // Builds every candidate value. For example, min 1 and max 38 gives 38 - 1 + 1 = 38
            // entries.
            var numbers = Enumerable.Range(min, max - min + 1).ToList();
            // Sorts on a random key per element to shuffle the list, then keeps the first count.
            // The values are distinct because the range has none repeated. If count exceeded the
            // range size, Take would return fewer.
            return numbers.OrderBy(x => random.Next()).Take(count).ToList();
        }

        /// <summary>
        /// The "D2" format pads to at least two digits: 7 becomes "07", and 80 stays "80".
        /// </summary>
        private static string FormatNumber(int number)
        {
            return number.ToString("D2");
        }

        private static void RunCase1()
        {
            var numbers = GenerateUniqueNumbers(1, 38, 6);
            // The upper bound of Next is exclusive, so this gives 1 to 8. It is drawn separately
            // from the six, so it may equal one of them.
            int specialNumber = random.Next(1, 9);
            
            numbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("威力彩");
            Console.WriteLine("");
            Console.WriteLine($"一般號：{string.Join(" ", numbers.Select(n => FormatNumber(n)))}");
            Console.WriteLine($"特別號：{FormatNumber(specialNumber)}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase2()
        {
            var numbers = GenerateUniqueNumbers(1, 49, 7);
            // The seventh value comes from the same no-repeat draw, so the special number never
            // matches any of the six. Sorting happens after the split, so it stays out of the
            // sorted list.
            var mainNumbers = numbers.Take(6).ToList();
            int specialNumber = numbers[6];
            
            mainNumbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("大樂透");
            Console.WriteLine("");
            Console.WriteLine($"一般號：{string.Join(" ", mainNumbers.Select(n => FormatNumber(n)))}");
            Console.WriteLine($"特別號：{FormatNumber(specialNumber)}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase3()
        {
            var numbers = GenerateUniqueNumbers(1, 39, 5);
            
            numbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("今彩539");
            Console.WriteLine("");
            Console.WriteLine($"號碼：{string.Join(" ", numbers.Select(n => FormatNumber(n)))}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase4()
        {
            Console.Write("請輸入數字(2,3,4)：");
            string input = Console.ReadLine();
            
            // Rejects empty or non-numeric text and any value outside 2 to 4, such as "5". It then
            // returns to the menu without drawing.
            if (!int.TryParse(input, out int count) || count < 2 || count > 4)
            {
                Console.WriteLine("輸入錯誤！");
                return;
            }
            
            var numbers = GenerateUniqueNumbers(1, 39, count);
            numbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("39樂合彩");
            Console.WriteLine("");
            Console.WriteLine($"號碼：{string.Join(" ", numbers.Select(n => FormatNumber(n)))}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase5()
        {
            Console.Write("請輸入數字(2,3,4)：");
            string input = Console.ReadLine();
            
            // Same count check as option 4. Only the range, 1 to 49, differs.
            if (!int.TryParse(input, out int count) || count < 2 || count > 4)
            {
                Console.WriteLine("輸入錯誤！");
                return;
            }
            
            var numbers = GenerateUniqueNumbers(1, 49, count);
            numbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("49樂合彩");
            Console.WriteLine("");
            Console.WriteLine($"號碼：{string.Join(" ", numbers.Select(n => FormatNumber(n)))}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase6()
        {
            var numbers = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // Each digit is drawn on its own from 0 to 9, so repeats are allowed.
                numbers.Add(random.Next(0, 10));
            }
            
            Console.WriteLine("");
            Console.WriteLine("3星彩");
            Console.WriteLine("");
            // The digits stay in draw order and are printed without padding, for example "0 7 3".
            Console.WriteLine($"號碼：{string.Join(" ", numbers)}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase7()
        {
            var numbers = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                // Four independent digits from 0 to 9, unsorted, as in the three-digit option.
                numbers.Add(random.Next(0, 10));
            }
            
            Console.WriteLine("");
            Console.WriteLine("4星彩");
            Console.WriteLine("");
            Console.WriteLine($"號碼：{string.Join(" ", numbers)}");
            Console.WriteLine("祝您中獎");
        }

        private static void RunCase8()
        {
            // Draws 21 distinct values: 20 regular numbers plus 1 special number.
            var allNumbers = GenerateUniqueNumbers(1, 80, 21);
            
            // The special number is picked from the 21 drawn numbers and then removed. That leaves
            // 20 regular numbers, and the hints below count only those 20.
            int specialIndex = random.Next(0, allNumbers.Count);
            int specialNumber = allNumbers[specialIndex];
            allNumbers.RemoveAt(specialIndex);
            // The sort runs after the removal, so the special number keeps its own place on the
            // output line.
            allNumbers.Sort();
            
            Console.WriteLine("");
            Console.WriteLine("BINGO BINGO賓果賓果");
            Console.WriteLine("");
            Console.WriteLine($"號碼：{string.Join(" ", allNumbers.Select(n => FormatNumber(n)))} | 特別號：{FormatNumber(specialNumber)}");
            
            // 檢查大小及單雙
            int smallCount = allNumbers.Count(n => n >= 1 && n <= 40);
            // Every drawn number lies in 1 to 80, so small and big together always total 20.
            int bigCount = allNumbers.Count(n => n >= 41 && n <= 80);
            // Odd and even counts also always sum to 20.
            int oddCount = allNumbers.Count(n => n % 2 == 1);
            int evenCount = allNumbers.Count(n => n % 2 == 0);
            
            // With 20 numbers, a threshold of 13 means "小" and "大" can never both print, since 13
            // + 13 > 20. The same holds for "單" and "雙". Often none of the four prints at all.
            if (smallCount >= 13)
                Console.WriteLine("提示：小");
            if (bigCount >= 13)
                Console.WriteLine("提示：大");
            if (oddCount >= 13)
                Console.WriteLine("提示：單");
            if (evenCount >= 13)
                Console.WriteLine("提示：雙");
                
            Console.WriteLine("祝您中獎");
        }
    }
}
