/*
 * Builds a multiple-choice arithmetic question. The difficulty picks which operations may be
 * drawn, one operation method returns the question text and its answer, then three distinct wrong
 * answers are drawn and all four are shuffled. The caller gets the shuffled choices and the index
 * of the correct one. The difficulty field is shared with the operation methods, so AskQuestion
 * must set it before calling them.
 */
using System;
using GAlarm;

namespace GAlarm {
    class Maths {
        private double difficulty = 1;

        public void AskQuestion(double Difficulty, out string Question, out int[] Erg, out int Right) {
            difficulty = Difficulty;
            Random r = new Random();
            int d = 0;
            int rightAnswer = -1;
            Question = "";

            // Below 1.5 only addition; below 2 adds subtraction; below 2.5 adds multiplication;
            // from 2.5 all four. Random.Next's upper bound is exclusive, so Next(1, 3) gives 1 or
            // 2.
            if (difficulty < 1.5)
                Addition(out Question, out rightAnswer);

            else if (difficulty < 2) {
                d = r.Next(1, 3);
                switch (d) {
                    case 1: Addition(out Question, out rightAnswer); break;
                    case 2: Subtraktion(out Question, out rightAnswer); break;
                    default: break;
                }
            }
            else if (difficulty < 2.5) {
                d = r.Next(1, 4);
                switch (d) {
                    case 1: Addition(out Question, out rightAnswer); break;
                    case 2: Subtraktion(out Question, out rightAnswer); break;
                    case 3: Multiplikation(out Question, out rightAnswer); break;
                    default: break;
                }
            }
            else {
                d = r.Next(1, 5);
                switch (d) {
                    case 1: Addition(out Question, out rightAnswer); break;
                    case 2: Subtraktion(out Question, out rightAnswer); break;
                    case 3: Multiplikation(out Question, out rightAnswer); break;
                    case 4: Division(out Question, out rightAnswer); break;
                    default: break;
                }
            }

            //Answers
            int a1 = 0; int a2 = rightAnswer * 2; if (a2 < 11) a2 = 11;
            // The bound is exclusive and at least 11, so wrong answers lie in 1..10 at minimum;
            // for an answer of 24 they lie in 1..47. Zero, the right answer and repeats are
            // redrawn.
            do { a1 = r.Next(1, a2); } while (a1 == rightAnswer || a1 == 0);
            int a3 = 0; while (a3 == rightAnswer || a3 == 0 || a3 == a1) { a3 = r.Next(1, a2); }
            int a4 = 0; while (a4 == rightAnswer || a4 == 0 || a4 == a1 || a4 == a3) { a4 = r.Next(1, a2); }

            Shuffler shuffler = new Shuffler();
            Erg = new int[4] { a1, a3, a4, rightAnswer };
            shuffler.Shuffle(Erg);

            Right = -1;
            for (int i = 0; i < Erg.Length; i++) {
                // The right answer is always in the array, so Right is always set to its index.
                if (rightAnswer == Erg[i]) { Right = i; break; }
            }
        }

        private void Addition(out string Question, out int Erg) {
            Random r = new Random();
            // At difficulty 1, (int)6.5 is 6, so each operand is 1..5 and the sum is 2..10.
            int n1 = r.Next(1, (int)((difficulty * 6.0) + 0.5));
            int n2 = r.Next(1, (int)((difficulty * 6.0) + 0.5));

            Question = n1.ToString() + " + " + n2.ToString();
            Erg = n1 + n2;
        }

        private void Subtraktion(out string Question, out int Erg) {
            Random r = new Random();
            // At difficulty 1 n1 is 4..8; n2 is then below n1, so the result stays positive.
            int n1 = r.Next((int)((difficulty * 4.0) + 0.5), (int)((difficulty * 9.0) + 0.5));
            int n2 = r.Next(1, n1);

            Question = n1.ToString() + " - " + n2.ToString();
            Erg = n1 - n2;
        }

        private void Multiplikation(out string Question, out int Erg) {
            Random r = new Random();
            // At difficulty 2.5 the bound is 13, giving factors 2..12.
            int n1 = r.Next(2, (int)((difficulty * 5.0) + 0.5));
            int n2 = r.Next(2, (int)((difficulty * 5.0) + 0.5));

            Question = n1.ToString() + " * " + n2.ToString();
            Erg = n1 * n2;
        }

        private void Division(out string Question, out int Erg) {
            Random r = new Random();
            //verhindert division durch 0 und 1
            int n1 = r.Next(2, (int)((difficulty * 6.0) + 0.5));
            int n2 = r.Next(2, (int)((difficulty * 6.0) + 0.5));
            
            // The dividend is built as a product of two factors, so the division is always exact.
            int prod = n1 * n2; //n1 * n2 = prod       // prod / n1 = n2
            
            Question = prod.ToString() + " / " + n1.ToString();
            // The answer equals n2.
            Erg = prod / n1;
        }
    }

    class Shuffler {
        private System.Random rng = new Random();

        /// <summary>
        /// Fisher–Yates: each pass swaps the last unshuffled slot with a random index from 0 up to
        /// and including it.
        /// </summary>
        public void Shuffle<T>(T[] array) {
            int n = array.Length;
            while (n > 1) {
                int k = rng.Next(n);
                n--;
                T temp = array[n];
                array[n] = array[k];
                array[k] = temp;
            }
        }
    }
}
