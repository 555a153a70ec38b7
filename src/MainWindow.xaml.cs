/*
 * Runs a one-window Battleship game on two 10×10 grids of buttons, each mirrored by a bool array
 * that marks ship cells. Start places five random enemy ship cells and disables itself, which
 * unlocks clicks on the enemy grid. Each player shot is followed, after a half-second pause, by
 * one random computer shot at the player grid. Ships, hits and button states live in the window's
 * fields, and ResetGame restores all of them; it also runs after either side's fifth hit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Battleship
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Index [i, j] is the same cell in every array; each button's Tag holds Point(i, j), so
        /// the click handler can find that cell's array entries.
        /// </summary>
        private Button[,] playerButtons = new Button[10, 10];
        private Button[,] enemyButtons = new Button[10, 10];
        private bool[,] enemyShips = new bool[10, 10];
        private bool[,] playerShips = new bool[10, 10];
        private Random random = new Random();
        /// <summary>
        /// Hits by the player on enemy ships and by the computer on player ships; five of either
        /// ends the game, since each side has five ship cells.
        /// </summary>
        private int playerHits = 0;
        private int enemyHits = 0;

        public MainWindow()
        {
            InitializeComponent();
            InitializeFields();
        }

        private void InitializeFields()
        {
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    // Player cells get no click handler; only the computer shoots at them.
                    playerButtons[i, j] = new Button
                    { 
                        Width = 30, 
                        Height = 30, 
                        Background = Brushes.LightBlue,
                        Margin = new Thickness(1),
                        Tag = new Point(i, j)
                    };
                    PlayerField.Children.Add(playerButtons[i, j]);

                    enemyButtons[i, j] = new Button
                    { 
                        Width = 30, 
                        Height = 30, 
                        Background = Brushes.LightBlue,
                        Margin = new Thickness(1),
                        Tag = new Point(i, j)
                    };
                    enemyButtons[i, j].Click += EnemyButton_Click;
                    EnemyField.Children.Add(enemyButtons[i, j]);

                    enemyShips[i, j] = false;
                    playerShips[i, j] = false;
                }
            }

            // The player's five ship cells are fixed on the diagonal from (0,0) to (4,4);
            // ResetGame repeats this line.
            playerShips[0, 0] = playerShips[1, 1] = playerShips[2, 2] = playerShips[3, 3] = playerShips[4, 4] = true;
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            PlaceEnemyShips();
            StartButton.IsEnabled = false;
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            ResetGame();
            StartButton.IsEnabled = true;
        }

        private async void EnemyButton_Click(object sender, RoutedEventArgs e)
        {
            // Start is enabled until enemy ships are placed and again after any reset, so shots
            // only count while a game is running.
            if (StartButton.IsEnabled)
            {
                return;
            }

            Button button = sender as Button;
            Point position = (Point)button.Tag;
            int x = (int)position.X;
            int y = (int)position.Y;

            if (enemyShips[x, y])
            {
                AnimateButton(button, Brushes.Red);
                // Disabling the cell keeps it from being shot twice; ComputerMove reads the same
                // flag on the player grid.
                button.IsEnabled = false;
                playerHits++;
                PlayerScoreText.Text = $"Player Score: {playerHits}";
                if (playerHits == 5)
                {
                    MessageBox.Show("Congratulations! You've won!");
                    ResetGame();
                    // Returning here skips the pause and the computer's reply once the board has
                    // been cleared.
                    return;
                }
            }
            else
            {
                AnimateButton(button, Brushes.Gray);
                button.IsEnabled = false;
            }

            // Blocking the whole enemy grid for 500 ms stops a second shot before the computer
            // answers.
            EnemyField.IsEnabled = false;
            await System.Threading.Tasks.Task.Delay(500);
            EnemyField.IsEnabled = true;
            if (!button.IsEnabled) // a Reset during the delay enabled the cell again: no shot at the new board
            {
                ComputerMove();
            }
        }

        private void PlaceEnemyShips()
        {
            // Duplicate draws are retried, so exactly five distinct cells become true; this relies
            // on enemyShips being all false, as the constructor and ResetGame leave it.
            int shipsPlaced = 0;
            while (shipsPlaced < 5)
            {
                int x = random.Next(10);
                int y = random.Next(10);
                if (!enemyShips[x, y])
                {
                    enemyShips[x, y] = true;
                    shipsPlaced++;
                }
            }
        }

        /// <summary>
        /// Puts every cell, flag and score back to the state the constructor leaves, so the next
        /// Start click places a new enemy fleet.
        /// </summary>
        private void ResetGame()
        {
            for (int i = 0; i < 10; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    playerButtons[i, j].Background = Brushes.LightBlue;
                    playerButtons[i, j].IsEnabled = true;
                    enemyButtons[i, j].Background = Brushes.LightBlue;
                    enemyButtons[i, j].IsEnabled = true;
                    enemyShips[i, j] = false;
                    playerShips[i, j] = false;
                }
            }

            playerShips[0, 0] = playerShips[1, 1] = playerShips[2, 2] = playerShips[3, 3] = playerShips[4, 4] = true;

            playerHits = 0;
            enemyHits = 0;
            PlayerScoreText.Text = "Player Score: 0";
            EnemyScoreText.Text = "Enemy Score: 0";
            StartButton.IsEnabled = true;
        }

        private void ComputerMove()
        {
            // Redraws until an enabled, not yet shot cell comes up; one always exists, because the
            // fifth hit resets the board before all 100 cells can be disabled.
            int x, y;
            do
            {
                x = random.Next(10);
                y = random.Next(10);
            } while (!playerButtons[x, y].IsEnabled);

            if (playerShips[x, y])
            {
                AnimateButton(playerButtons[x, y], Brushes.Red);
                playerButtons[x, y].IsEnabled = false;
                enemyHits++;
                EnemyScoreText.Text = $"Enemy Score: {enemyHits}";
                if (enemyHits == 5)
                {
                    MessageBox.Show("Computer wins!");
                    ResetGame();
                    return;
                }
            }
            else
            {
                AnimateButton(playerButtons[x, y], Brushes.Gray);
                playerButtons[x, y].IsEnabled = false;
            }
        }

        private void AnimateButton(Button button, Brush color)
        {
            // The cast requires a SolidColorBrush, which Brushes.Red and Brushes.Gray are.
            ColorAnimation animation = new ColorAnimation
            {
                To = ((SolidColorBrush)color).Color,
                Duration = TimeSpan.FromSeconds(0.5)
            };

            // Predefined Brushes are frozen and cannot be animated, so a fresh transparent brush
            // is installed and its Color fades to the target over half a second.
            button.Background = new SolidColorBrush(Colors.Transparent);
            button.Background.BeginAnimation(SolidColorBrush.ColorProperty, animation);
        }
    }
}
