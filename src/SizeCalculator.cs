/*
 * Lays out a row of sized entries against a length budget and trims sizes to fit. Measure lazily
 * yields one length per entry in row order: absolute and auto entries give their fixed or content
 * length, and star entries share what the budget leaves, each clamped to its min and max.
 * FitToBudget then caps every size at one common ceiling derived from the budget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.Maui.Core.Internal {
    public static class SizeCalculator {
        /// <summary>
        /// min is tested first, so when min exceeds max a value below min still returns min;
        /// 5.Coerce(0, 3) gives 3.
        /// </summary>
        public static T Coerce<T>(this T value, T min, T max) where T : IComparable {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }
        public static IEnumerable<double> Measure(this IEnumerable<ConstrainedSize> row, double budget) {
            var sum = 0d;
            using (var enumerator = row.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    var size = enumerator.Current;
                    if (size.Length.IsAbsolute) {
                        sum += size.Length.Value;
                        yield return size.Length.Value;
                    } else if (size.Length.IsAuto) {
                        sum += size.ContentLength;
                        yield return size.ContentLength;
                    } else {
                        if (sum > budget) {
                            // When fixed lengths already exceed the budget this star gets its
                            // MinLength, which is not added to sum, and the loop moves on to the
                            // next entry.
                            yield return size.MinLength;
                        } else {
                            var starCountTotal = 0d;
                            var remainingSizes = new Queue<ConstrainedSize>();
                            var working = new Queue<Constraint>();
                            // Starts from the current star, so it is included, and drains the rest
                            // of the row; the outer loop then ends because the enumerator is
                            // exhausted.
                            do {
                                size = enumerator.Current;
                                if (size.Length.IsStar) {
                                    working.Enqueue(new Constraint(size.MinLength, size.MaxLength, size.Length.Value));
                                    starCountTotal += size.Length.Value;
                                }
                                if (size.Length.IsAbsolute) {
                                    sum += size.Length.Value;
                                }
                                if (size.Length.IsAuto) {
                                    sum += size.ContentLength;
                                }
                                remainingSizes.Enqueue(size);
                            } while (enumerator.MoveNext());
                            // Length per star unit, e.g. budget 300, fixed sum 100, stars 1 and 3
                            // give 200 / 4 = 50; 0 when no star count remains.
                            var starWeight = starCountTotal > double.Epsilon ? (budget - sum) / starCountTotal : 0d;
                            var backBuffer = new Queue<Constraint>();
                            var previousWeight = starWeight;
                            // Stars whose min beats their share are fixed at min, leave the star
                            // total and the weight is recomputed; passes repeat until one leaves
                            // the weight unchanged. With min 80 on the 1-star above, 50 < 80 fixes
                            // it, giving (300 - 180) / 3 = 40.
                            do {
                                previousWeight = starWeight;
                                while (working.TryDequeue(out var element)) {
                                    if (element.Min > starWeight * element.StarCount - double.Epsilon) {
                                        sum += element.Min;
                                        starCountTotal -= element.StarCount;
                                        starWeight = starCountTotal > double.Epsilon ? (budget - sum) / starCountTotal : 0d;
                                    } else {
                                        backBuffer.Enqueue(element);
                                    }
                                }
                                (working, backBuffer) = (backBuffer, working);
                            } while (previousWeight != starWeight);
                            // Same passes for max, over only the stars the min passes left
                            // unfixed.
                            do {
                                previousWeight = starWeight;
                                while (working.TryDequeue(out var element)) {
                                    if (element.Max < starWeight * element.StarCount + double.Epsilon) {
                                        sum += element.Max;
                                        starCountTotal -= element.StarCount;
                                        starWeight = starCountTotal > double.Epsilon ? (budget - sum) / starCountTotal : 0d;
                                    } else {
                                        backBuffer.Enqueue(element);
                                    }
                                }
                                (working, backBuffer) = (backBuffer, working);
                            } while (previousWeight != starWeight);
                            // Emits every entry in row order, each star's weighted share clamped
                            // to its MinLength and MaxLength; in the example the 1-star gets 80
                            // and the 3-star 120.
                            while (remainingSizes.TryDequeue(out var element)) {
                                if (element.Length.IsStar) {
                                    var weighted = starWeight * element.Length.Value;
                                    if (weighted < element.MinLength) {
                                        yield return element.MinLength;
                                        continue;
                                    }
                                    if (weighted > element.MaxLength) {
                                        yield return element.MaxLength;
                                        continue;
                                    }
                                    yield return weighted;
                                }
                                if (element.Length.IsAbsolute) {
                                    yield return element.Length.Value;
                                }
                                if (element.Length.IsAuto) {
                                    yield return element.ContentLength;
                                }
                            }
                        }
                    }
                }
            }
        }
        public static IEnumerable<double> FitToBudget(this IEnumerable<double> sizes, double budget) {
            // sizes is enumerated here, inside GetUpperBoundaryToFit and again by Select, so a
            // lazy source such as Measure's result is recomputed each time; negatives become 0.
            var upperBoundary = sizes.Order().GetUpperBoundaryToFit(budget);
            return sizes.Select(it => it.Coerce(0, upperBoundary));
        }
        /// <summary>
        /// The sorted sizes are treated as levels: assuming every size at or above the current
        /// level is cut to it, the first level whose total reaches the budget is interpolated, e.g.
        /// 10, 20, 50 with budget 60 gives 30. An empty sequence throws in First.
        /// </summary>
        static double GetUpperBoundaryToFit(this IOrderedEnumerable<double> sizes, double budget) {
            var count = sizes.Count();
            var first = sizes.First();
            var estimatedSum = count * first;
            // If the smallest size times count already meets the budget, all share it equally: 30
            // and 40 with budget 50 give 25 each.
            if (estimatedSum >= budget) {
                return budget / count;
            }
            var previousSize = first;
            var storedCount = 1;
            foreach (var size in sizes.Skip(1)) {
                // Raising the level to size adds the gap for each entry not yet passed, e.g. 10,
                // 10, 40 with budget 45: 30, then 30, then 60 reaches it and returns 10 + 15 / 1 =
                // 25.
                var updatedSum = estimatedSum + (size - previousSize) * (count - storedCount);
                if (updatedSum >= budget) {
                    return previousSize + (budget - estimatedSum) / (count - storedCount);
                }
                estimatedSum = updatedSum;
                storedCount++;
                previousSize = size;
            }
            // Every level fits, so the ceiling is the largest size and FitToBudget changes only
            // negative values.
            return previousSize;
        }
    }
}
